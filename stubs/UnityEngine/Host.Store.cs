// Host part for the billing stand-in (UnityEngine.Purchasing): tests approve a purchase.
namespace UnityEngine
{
    public static partial class Host
    {
        /// <summary>The store's next purchase succeeds; later ones fail again unless approved too.</summary>
        public static void ApproveNextPurchase()
        {
            Purchasing.Store.Approve();
        }
    }
}
