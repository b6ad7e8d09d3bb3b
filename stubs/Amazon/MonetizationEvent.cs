// Stand-in for the AWS Mobile SDK for Unity's MonetizationEvent (outside code, a plain stand-in): keeps its values.
namespace Amazon.MobileAnalytics.MobileAnalyticsManager
{
    public class MonetizationEvent
    {
        public MonetizationEvent() { }
        public string Currency { get; set; }
        public double? ItemPrice { get; set; }
        public string ItemPriceFormatted { get; set; }
        public string ProductId { get; set; }
        public int? Quantity { get; set; }
        public string Store { get; set; }
        public string TransactionId { get; set; }
    }
}
