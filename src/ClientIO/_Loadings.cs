/*
 * Create, update and delete each hand their loading request to a new Sever<Loading, …> with both
 * flags true and return its typed response; LoadingDelete requests go through the method
 * OrderDelete. LoadingList takes a ListView and a connection flag.
 */
using ServerIO;
using QuameLin;
using StructuriesObjects;
namespace ClientIO
{
    public class _Loadings
    {
        public void LoadingList(System.Windows.Forms.ListView lvw, bool ProgramCONNECTED)
        {
        }

         public LoadingCreateResponse LoadingCreate(LoadingCreate C)
        {
            LoadingCreateResponse r = new Sever<Loading, LoadingCreateResponse>().run(C,true,true);
            return r;
        }
        public LoadingUpdateResponse LoadingUpdate(LoadingUpdate U)
        {

            LoadingUpdateResponse r = new Sever<Loading, LoadingUpdateResponse>().run(U, true,true);
            return r;
        }
        public LoadingDeleteResponse OrderDelete(LoadingDelete CD)
        {
            LoadingDeleteResponse r = new Sever<Loading, LoadingDeleteResponse>().run(CD, true, true);
            return r;
        }
    }
}
