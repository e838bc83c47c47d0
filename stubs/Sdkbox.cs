// Stand-in for Sdkbox's in-app purchase Product (Sdkbox). The store is not rebuilt: no purchase
// succeeds by itself; only the host's own call hands a Product to a script's onSuccess.
namespace Sdkbox
{
    public class Product
    {
        public string name;
        public string id;
    }
}
