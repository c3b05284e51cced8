/*
 * Holds parameter key strings for analytics events. AnalyticsWrapper never refers to these
 * constants and writes the same keys as string literals in its shared player properties and event
 * parameters. Renaming a value here does not change what is sent, so both places must be edited
 * together.
 */
namespace Assets.Main.src.app.components {
    public class AnalyticsParameters {
        public const string ParameterPlayerLevelProgress = "player_level_progress";
        /// <summary>
        /// Firebase events use FirebaseAnalytics.ParameterLevel for the level; only Infinario
        /// events send it under the "player_level" key.
        /// </summary>
        public const string ParameterLevel = "player_level";
        public const string ParameterPlayerCredits = "player_credits";
        public const string ParameterButtonName = "button_name";
        public const string ParameterPlayerSession = "player_session";
        public const string ParameterPlayerMinBet = "player_min_bet";
        public const string ParameterPlayerMaxBet = "player_max_bet";
        public const string ParameterScreenId = "screen_id";
        public const string ParameterPlayerCurrentBet = "player_current_bet";
        public const string ParameterTotalSpin = "player_total_spins";
        public const string ParameterExceptionMessage = "exception_message";
        public const string ParameterPurchaseTier = "purchase_tier";
        public const string ParameterSessionDuration = "session_duration";
        public const string ParameterTimeToFreeCoins = "time_to_free_coins";
        public const string ParameterAppVersion = "app_version";
        public const string ParameterGroupTest = "group_test";
    }
}
