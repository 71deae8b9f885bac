/*
 * Hands the ObjectWasRead request to sendRequest on a new ServerIO<ObjectWasReadResponse>, with
 * both extra arguments null, and returns the non-generic ObjectWasReadResponse it produces.
 */
using StructuriesObjects;
using QuameLin;



namespace ClientIO
{
    public class C_ObjectWasRead<T> where T : ObjId
    {
        public ObjectWasReadResponse ObjectWasRead(ObjectWasRead OD)
        {
            ServerIO.ServerIO<ObjectWasReadResponse> sever = new ServerIO.ServerIO<ObjectWasReadResponse>(); // Klient-Server Pattern - Server object
            return sever.sendRequest(OD, null, null);
        }
    }

}
