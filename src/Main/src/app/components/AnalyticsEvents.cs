/*
 * Holds the analytics event name strings; AnalyticsWrapper passes every one of them as an event
 * type to Infinario or Firebase.
 */
namespace Assets.Main.src.app.components {
    public class AnalyticsEvents {
        public const string EventLevelUp = "level_up";
        public const string EventRealPayment = "real_payment";
        public const string EventPurchaseFailed = "purchase_failed";
        public const string EventButtonClick = "button_click";
        public const string EventScreenOpen = "screen_open";
        public const string EventException = "exception";
    }
}
