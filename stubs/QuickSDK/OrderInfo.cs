// Stand-in for QuickSDK's OrderInfo: the order that the game hands to the SDK's pay (QuickSDKEventHandler.BuyProduct fills it).
namespace quicksdk
{
    public class OrderInfo
    {
        public string goodsID;
        public string goodsName;
        public string goodsDesc;
        public string quantifier;
        public string cpOrderID;
        public string callbackUrl;
        public string extrasParams;
        public double price;
        public double amount;
        public int count;
    }
}
