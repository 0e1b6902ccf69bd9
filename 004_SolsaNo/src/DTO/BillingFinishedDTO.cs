/*
 * Carries the outcome of a finished purchase: its level, subscription duration, provider, product
 * SKU, and the purchase Id and token.
 */
namespace SolsaNo.DTO
{
    public class BillingFinishedDTO
    {
        public PurchaseLevel PurchaseLevel { get; set; }
        public SubscriptionDuration SubscriptionDuration { get; set; }
        public string PurchaseId { get; set; }
        public string PurchaseToken { get; set; }
        public SubscriptionProvider Provider { get; set; }
        public string Sku { get; set; }

        /// <summary>
        /// Copies each argument straight into its property with no checks, so a null Id, token or
        /// SKU is kept as given.
        /// </summary>
        public BillingFinishedDTO(PurchaseLevel purchaseLevel, SubscriptionDuration subscriptionDuration, 
            string purchaseId, string purchaseToken,  SubscriptionProvider provider, string sku)
        {
            PurchaseLevel = purchaseLevel;
            SubscriptionDuration = subscriptionDuration;
            PurchaseId = purchaseId;
            PurchaseToken = purchaseToken;
            Provider = provider;
            Sku = sku;
        }
    }
}
