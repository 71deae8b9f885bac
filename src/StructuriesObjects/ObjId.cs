using System;

namespace StructuriesObjects
{
    /// <summary>
    /// Base of every object that travels between the client and the server: id is the
    /// server's key, por the display order of code lists.
    /// </summary>
    public class ObjId
    {
        public int id;
        public int por;
    }
}
