/*
 * Passes the ObjectDelete request to run on a new Sever<T, ObjectResponse<T>>, with both flags set
 * to true, and returns the ObjectResponse<T> that run gives back.
 */
using ServerIO;
using QuameLin;
using StructuriesObjects;

namespace ClientIO
{
    public class C_ObjectDelete<T> where T : ObjId
    {
        public ObjectResponse<T> ObjectDelete(ObjectDelete OD)
        {
            Sever<T, ObjectResponse<T>> sever = new Sever<T,ObjectResponse<T>>(); // Klient-Server Pattern - Server object
            return sever.run(OD, true, true);

        }
    }
}
