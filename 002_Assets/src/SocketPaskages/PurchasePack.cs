/*
 * Identifies one purchase by the buyer's login, a product id and a purchase id string, which is
 * empty when none is given.
 */
namespace RenvaLia.SocketPaskages
{
    public class PurchasePack
    {
        public string Login;
        public int ProductId;
        public string PurchId;

        public PurchasePack()
        {
        }

        public PurchasePack(string login, int productId, string purh = "")
        {
            Login = login;
            ProductId = productId;
            this.PurchId = purh;
        }
    }
}
