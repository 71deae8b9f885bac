/*
 * OrderCreate, OrderUpdate and OrderDelete each hand the request to a new Sever<Order, …> with
 * both flags true and return its typed response as received. OrderList takes a ListView and a
 * connection flag.
 */
using System.Windows.Forms;
using ServerIO;
using QuameLin;
using StructuriesObjects;

namespace ClientIO
{
    public class _Orders
    {

        public void OrderList(ListView lvw, bool ProgramCONNECTED)
        {
        }

        public OrderCreateResponse OrderCreate(OrderCreate C)
        {
            OrderCreateResponse r = new Sever<Order, OrderCreateResponse>().run(C, true,true);
            return r;
        }
        public OrderUpdateResponse OrderUpdate(OrderUpdate U)
        {
            OrderUpdateResponse r = new Sever<Order, OrderUpdateResponse>().run(U, true,true);
            return r;
        }
        public OrderDeleteResponse OrderDelete(OrderDelete CD)
        {

   
                OrderDeleteResponse r = new Sever<Order, OrderDeleteResponse>().run(CD, true,true);
                return r;

        }
    }
}
