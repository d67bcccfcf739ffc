using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A product the user bought in the app or via a Search Ad unit.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// The Product ID of the purchased product.
        /// </summary>
        string ProductId
        {
            // Read-only: callers cannot change the product id through this interface.
            get;
        }

        /// <summary>
        /// Record a PurchaseResolutionType for a product.
        /// </summary>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
