/*
 * Passes the ObjectCanUpdate request to run on a new Sever<T, ObjectCanUpdateResponse<T>>, with
 * both flags set to true, and returns the ObjectCanUpdateResponse<T> that run gives back.
 */
using ServerIO;
using QuameLin;
using StructuriesObjects;

namespace ClientIO
{
    public class C_ObjectCanUpdate<T> where T : ObjId
    {
        public ObjectCanUpdateResponse<T> ObjectCanUpdate(ObjectCanUpdate OC)
        {
            Sever<T, ObjectCanUpdateResponse<T>> sever = new Sever<T,ObjectCanUpdateResponse<T>>(); // Klient-Server Pattern - Server object
            return sever.run(OC, true, true);

        }
    }
}
