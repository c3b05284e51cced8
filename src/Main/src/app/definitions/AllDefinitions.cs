/*
 * Supplies the game's economy numbers and builds its lookup tables: the product catalogue,
 * level-keyed interval tables, bet ladders, wheel tables, popup trigger rules, piggy stages and
 * per-level experience overrides. Most getters build their table on the first call into a private
 * static field and return that same list on later calls. They rebuild it only when the
 * IsNullOrDestroyed check fires or the caller passes forceRegen. The static NEW_ECONOMY flag
 * chooses between two copies of each scaled table, one multiplied by ECO_MULTIPLIER (100) and one
 * by ECO_MULTIPLIER_TEST (1000), so amounts under NEW_ECONOMY are ten times larger. The flag and
 * multipliers are read only while a table is being built, so a change to them reaches an already
 * cached table only through a forceRegen call. Callers receive the cached list objects themselves,
 * so an edit made by one caller is seen by every later caller.
 */
using System.Linq;
using Assets.External_Assets.Utils.extensions;
using Assets.Main.src.app.model.server.bets;
using Assets.Main.src.app.model.server.intervals;
using Assets.Main.src.app.payments;
using Assets.Main.src.app.screens.specialOffer.condition;
using Assets.Main.src.app.specialOffer;
using System.Collections.Generic;

namespace Assets.Main.src.app.definitions
{
    /// <summary>
    /// Static holder with no instances; every value and cache lives for the whole process and is
    /// shared by all callers.
    /// </summary>
    public static class AllDefinitions
    {
        /// <summary>
        /// Defaults to false, so unless something sets it before the first getter call, every
        /// scaled table is built with ECO_MULTIPLIER. Each interval getter tests this flag before
        /// its cache check, but both branches test the same cache field, so flipping the flag later
        /// changes nothing until the getter runs again with forceRegen.
        /// </summary>
        public static bool NEW_ECONOMY;

        /// <summary>
        /// A mutable static rather than a const, and tables read it only when they are built; e.g.
        /// the old-economy shop table's first row gets 10000 * 100 = 1,000,000. Being long, it also
        /// makes each multiplication it appears in run in 64-bit arithmetic.
        /// </summary>
        public static long ECO_MULTIPLIER = 100L;
        /// <summary>
        /// Scale used by every table when NEW_ECONOMY is true; at 1000 it makes each scaled amount
        /// ten times its ECO_MULTIPLIER counterpart, e.g. 10000 * 1000 = 10,000,000 against
        /// 1,000,000.
        /// </summary>
        public static long ECO_MULTIPLIER_TEST = 1000L;
		/// <summary>
		/// A plain int, not multiplied by either economy multiplier.
		/// </summary>
		public static int ONBOARDING_COLLECT = 25;
		/// <summary>
		/// Evaluated once during static initialisation, after ECO_MULTIPLIER because static field
		/// initialisers run in textual order, giving 300 * 100 = 30,000. It does not follow
		/// NEW_ECONOMY or later edits to ECO_MULTIPLIER, so it stays on the old-economy scale even
		/// when tables are built with ECO_MULTIPLIER_TEST, where the same factor would give
		/// 300,000.
		/// </summary>
		public static long AUTOSET_MAX_BET_LITMIT = 300 * AllDefinitions.ECO_MULTIPLIER;

        /// <summary>
        /// None of this class's getters reads the purchase-tier numbers that follow; they are
        /// stored here as mutable statics.
        /// </summary>
        public static int DEFAULT_PURCHASE_TIER = 1;
        /// <summary>
        /// IMPRESSSIONS_PURCHASE_TIER_DECREASE is long while the two increase counts below it are
        /// int, so arithmetic mixing them widens to long.
        /// </summary>
        public static long IMPRESSSIONS_PURCHASE_TIER_DECREASE = 100;
        public static int TRANSACTIONS_PURCHASE_TIER_INCREASE = 3;
        public static int IMPRESSSIONS_PURCHASE_TIER_INCREASE = 10;
        /// <summary>
        /// Stored as a fraction (0.69f), not as a number out of 100; float cannot hold 0.69
        /// exactly, so equality tests against it are unreliable.
        /// </summary>
        public static float PURCHASE_TIER_DECREASE_PERCENT_MAX = 0.69f;

        /// <summary>
        /// Each offer surface gets a multiplier and add pair. Every pair in this block is 1 and 0
        /// except the big special offer, whose add is 1.
        /// </summary>
        public static float PURCHASE_TIER_MULTIPLIER_SHOP = 1;
        public static float PURCHASE_TIER_ADD_SHOP = 0;

        public static float PURCHASE_TIER_MULTIPLIER_3_OPTIONS_OFFER = 1;
        public static float PURCHASE_TIER_ADD_3_OPTIONS_OFFER = 0;

        public static float PURCHASE_TIER_MULTIPLIER_SPECIAL_OFFER = 1;
        public static float PURCHASE_TIER_ADD_SPECIAL_OFFER = 0;

        public static float PURCHASE_TIER_MULTIPLIER_SPECIAL_OFFER_BIG = 1;
        public static float PURCHASE_TIER_ADD_SPECIAL_OFFER_BIG = 1;

        public static float PURCHASE_TIER_MULTIPLIER_DEAL_OF_FUN = 1;
        public static float PURCHASE_TIER_ADD_DEAL_OF_FUN = 0;

        public static float PURCHASE_TIER_MULTIPLIER_PIGGY = 1;
        public static float PURCHASE_TIER_ADD_PIGGY = 0;

        /// <summary>
        /// 1 * 1000 = 1000; unlike most amounts in this class it is not multiplied by
        /// ECO_MULTIPLIER or ECO_MULTIPLIER_TEST, so it stays 1000 in both economies.
        /// </summary>
        public static long WELCOME_BONUS = 1 * 1000;

        /// <summary>
        /// Float factors held as mutable statics: MEGA_WIN_DOUBLE and BIG_WIN_DOUBLE are 1.2 while
        /// LEVEL_UP_DOUBLE is 2.
        /// </summary>
        public static float MEGA_WIN_DOUBLE = 1.2f;
        public static float BIG_WIN_DOUBLE = 1.2f;
        public static float LEVEL_UP_DOUBLE = 2f;

        /// <summary>
        /// LOOSE_BRAIN_ON_MULTIPLIER (20) is four times LOOSE_BRAIN_OFF_MULTIPLIER (5); these and
        /// the two counts below are only stored here and are not read by any getter in this class.
        /// </summary>
        public static int LOOSE_BRAIN_ON_MULTIPLIER = 20;
        public static int LOOSE_BRAIN_OFF_MULTIPLIER = 5;

        /// <summary>
        /// Plain ints of 200 and 30, independent of the economy multipliers.
        /// </summary>
        public static int LOOSE_BRAIN_OFF_SPINS_AFTER_PURCHASE = 200;
        public static int LOOSE_BRAIN_OFF_UNTIL_LEVEL = 30;

        /// <summary>
        /// These three are const, so their values are copied into calling code when it is compiled;
        /// changing one needs that code recompiled, unlike the static fields around them, which can
        /// be changed at runtime. The thresholds rise 5, 10, 20.
        /// </summary>
        public const int FIRE_WIN_MULTIPLIER_MIN = 5;
        public const int BIG_WIN_MULTIPLIER_MIN = 10;
        public const int MEGA_WIN_MULTIPLIER_MIN = 20;
        /// <summary>
        /// Each of the three level lists holds a single value (3, 5 and 7), but each is a mutable
        /// List shared by every reader, so an Add or Clear anywhere changes it for the whole
        /// process.
        /// </summary>
        public static List<int> BIGWIN_LEVELS = new List<int>() { 3 };
        public static List<int> MEGAWIN_LEVELS = new List<int>() { 5 };
        public static List<int> FEATURE_GAME_LEVELS = new List<int>() { 7};
		/// <summary>
		/// Const floats 0.025f and 0.05f, that is 2.5% and 5% when read as fractions, with
		/// BET_RECOMEDATION twice BET_PERCENT_ON_START.
		/// </summary>
		public const float BET_PERCENT_ON_START = 0.025f;
		public const float BET_RECOMEDATION = 0.05f;
        /// <summary>
        /// Declared float although both values are whole (10 and 20), so comparing an int level or
        /// multiplying an integer credit amount against them is done in float.
        /// </summary>
        public const float SUPERBET_UNLOCK_CREDIT_MULTIPLIER = 10;
        public const float SUPERBET_UNLOCK_PLAYER_LEVEL = 20;

        /// <summary>
        /// A plain int of 6, not scaled by either economy multiplier.
        /// </summary>
        public static int LEVEL_UP_QUIET_MIN_SPINS = 6;

        /// <summary>
        /// 1000 equals the first argument of the last row in every level interval table and bet
        /// ladder below.
        /// </summary>
        public static int MAX_PLAYER_LEVEL_DEFINED = 1000;
        /// <summary>
        /// EXP_OFFSET and EXP_BASE are not scaled by either multiplier; EXP_BASE is a float while
        /// the other experience fields are long.
        /// </summary>
        public static long EXP_OFFSET = 0;
        public static float EXP_BASE = 450;
        /// <summary>
        /// 2000000000 is an int literal, but multiplying by the long ECO_MULTIPLIER promotes it, so
        /// 200,000,000,000 is computed in long without wrapping; like AUTOSET_MAX_BET_LITMIT it is
        /// fixed at static initialisation.
        /// </summary>
        public static long EXP_POINT = 2000000000 * ECO_MULTIPLIER;
        public static long LEVEL_POINT = 1000;

        public static long EXP_OFFSET_TEST = 0;
        public static float EXP_BASE_TEST = 450;
        /// <summary>
        /// Same promotion as EXP_POINT: 2,000,000,000 * 1000 = 2,000,000,000,000, ten times
        /// EXP_POINT. The other three *_TEST experience fields hold the same values as their
        /// non-test counterparts, so this product is the only difference between the two sets.
        /// </summary>
        public static long EXP_POINT_TEST = 2000000000* ECO_MULTIPLIER_TEST;
        public static long LEVEL_POINT_TEST = 1000;

        /// <summary>
        /// Cache for GetAllGameProducts; null until the first call fills it.
        /// </summary>
        private static List<GameProductVo> _allGameProducts;

        /// <summary>
        /// Builds the in-app product catalogue once and returns the same list afterwards. It takes
        /// no forceRegen and does not read NEW_ECONOMY, so this method offers no way to rebuild the
        /// list, and a caller that edits it changes it for everyone.
        /// </summary>
        public static List<GameProductVo> GetAllGameProducts()
        {
            // IsNullOrDestroyed comes from the project's extension helpers; the list is built only
            // when it reports true.
            if (_allGameProducts.IsNullOrDestroyed())
            {
                // Rows are grouped by the category string in the third argument. The next two
                // integers are equal in every group except CATEGORY_OFFER_BEST_DEAL and
                // CATEGORY_PIGGY, where the fifth is 1 and only the fourth varies (5 to 100, and
                // 3, 6, 12, 24). The last string names another row by either its first argument
                // (e.g. SHOP_ITEM_2) or its second (e.g. special_offer4, golden_wheel8), or is
                // empty. CATEGORY_OFFER_SPECIAL and CATEGORY_OFFER_SPECIAL_BIG reuse the
                // second-argument strings special_offer1 to special_offer8 with identical numbers,
                // so only the first argument tells those rows apart.
                _allGameProducts = new List<GameProductVo>
                {
                    // CATEGORY_SHOP SETUP
                    new GameProductVo("SHOP_ITEM_1", "SHOP_ITEM_1", "CATEGORY_SHOP", 1, 1, 0f, 0f,""),
                    new GameProductVo("SHOP_ITEM_2", "SHOP_ITEM_2", "CATEGORY_SHOP", 5, 5, 0.6f, 0f,""),
                    new GameProductVo("SHOP_ITEM_3", "SHOP_ITEM_3", "CATEGORY_SHOP", 20, 20, 9f, 0f,""),
                    new GameProductVo("SHOP_ITEM_4", "SHOP_ITEM_4", "CATEGORY_SHOP", 50, 50, 19f, 0f,""),
                    new GameProductVo("SHOP_ITEM_5", "SHOP_ITEM_5", "CATEGORY_SHOP", 100, 100, 9f, 0f,""),

                    // CATEGORY CATEGORY_OFFER_3_OPTION SETUP
                    new GameProductVo("OFFER_3OPTIONS_STARTER", "OFFER_3OPTIONS_STARTER",	"CATEGORY_OFFER_3_OPTION",		3,3,0.06666667f, 0, ""),
                    new GameProductVo("OFFER_3OPTIONS_POPULAR", "OFFER_3OPTIONS_POPULAR",	"CATEGORY_OFFER_3_OPTION",		15,15,5.666666667f, 0, ""),
                    new GameProductVo("OFFER_3OPTIONS_BEST", "OFFER_3OPTIONS_BEST", "CATEGORY_OFFER_3_OPTION",				30,30,15f, 0, ""),

                    // CATEGORY CATEGORY_OFFER_BALLANCE SETUP
                    new GameProductVo("OFFER_BALLANCE_1", "OFFER_BALLANCE_1",	"CATEGORY_OFFER_BALLANCE",			3,3,0.06666667f, 0, ""),
                    new GameProductVo("OFFER_BALLANCE_2", "OFFER_BALLANCE_2", 	"CATEGORY_OFFER_BALLANCE",			15,15,5.666666667f, 0, ""),

                    // CATEGORY CATEGORY_OFFER_SPECIAL SETUP
                    new GameProductVo("OFFER_SPECIAL_1", "special_offer1", "CATEGORY_OFFER_SPECIAL", 1, 1, 0.6f, 0f, "SHOP_ITEM_2"),
                    new GameProductVo("OFFER_SPECIAL_2", "special_offer2", "CATEGORY_OFFER_SPECIAL", 3, 3, 2.2f, 0f, "special_offer4"),
                    new GameProductVo("OFFER_SPECIAL_3", "special_offer3", "CATEGORY_OFFER_SPECIAL", 5, 5, 3f, 0f, "special_offer5"),
                    new GameProductVo("OFFER_SPECIAL_4", "special_offer4", "CATEGORY_OFFER_SPECIAL", 8, 8, 4f, 0f, "SHOP_ITEM_3"),
                    new GameProductVo("OFFER_SPECIAL_5", "special_offer5", "CATEGORY_OFFER_SPECIAL", 12, 12, 5.666666667f, 0f, "special_offer8"),
                    new GameProductVo("OFFER_SPECIAL_6", "special_offer6", "CATEGORY_OFFER_SPECIAL", 15, 15, 7f, 0f, "golden_wheel8"),
                    new GameProductVo("OFFER_SPECIAL_7", "special_offer7", "CATEGORY_OFFER_SPECIAL", 20, 20, 9f, 0f, "SHOP_ITEM_4"),
                    new GameProductVo("OFFER_SPECIAL_8", "special_offer8", "CATEGORY_OFFER_SPECIAL", 30, 30, 12.33333333f, 0f, "SHOP_ITEM_5"),

                    // CATEGORY CATEGORY_OFFER_SPECIAL_BIG SETUP
                    new GameProductVo("OFFER_SPECIAL_BIG_1", "special_offer1", "CATEGORY_OFFER_SPECIAL_BIG", 1, 1, 0.6f, 0f, "SHOP_ITEM_2"),
                    new GameProductVo("OFFER_SPECIAL_BIG_2", "special_offer2", "CATEGORY_OFFER_SPECIAL_BIG", 3, 3, 2.2f, 0f, "special_offer4"),
                    new GameProductVo("OFFER_SPECIAL_BIG_3", "special_offer3", "CATEGORY_OFFER_SPECIAL_BIG", 5, 5, 3f, 0f, "special_offer5"),
                    new GameProductVo("OFFER_SPECIAL_BIG_4", "special_offer4", "CATEGORY_OFFER_SPECIAL_BIG", 8, 8, 4f, 0f, "SHOP_ITEM_3"),
                    new GameProductVo("OFFER_SPECIAL_BIG_5", "special_offer5", "CATEGORY_OFFER_SPECIAL_BIG", 12, 12, 5.666666667f, 0f, "special_offer8"),
                    new GameProductVo("OFFER_SPECIAL_BIG_6", "special_offer6", "CATEGORY_OFFER_SPECIAL_BIG", 15, 15, 7f, 0f, "golden_wheel8"),
                    new GameProductVo("OFFER_SPECIAL_BIG_7", "special_offer7", "CATEGORY_OFFER_SPECIAL_BIG", 20, 20, 9f, 0f, "SHOP_ITEM_4"),
                    new GameProductVo("OFFER_SPECIAL_BIG_8", "special_offer8", "CATEGORY_OFFER_SPECIAL_BIG", 30, 30, 12.33333333f, 0f, "SHOP_ITEM_5"),

                    // CATEGORY CATEGORY_OFFER_DEAL_OF_FUN SETUP
                    new GameProductVo("OFFER_DEAL_OF_FUN_1", "golden_wheel1", "CATEGORY_OFFER_DEAL_OF_FUN", 3, 3, 2.2f, 0f, ""),
                    new GameProductVo("OFFER_DEAL_OF_FUN_2", "golden_wheel2", "CATEGORY_OFFER_DEAL_OF_FUN", 5, 5, 3f, 0f, ""),
                    new GameProductVo("OFFER_DEAL_OF_FUN_3", "golden_wheel3", "CATEGORY_OFFER_DEAL_OF_FUN", 8,8, 4f, 0f, ""),
                    new GameProductVo("OFFER_DEAL_OF_FUN_4", "golden_wheel4", "CATEGORY_OFFER_DEAL_OF_FUN", 12, 12, 5.666666667f, 0f, ""),
                    new GameProductVo("OFFER_DEAL_OF_FUN_5", "golden_wheel5", "CATEGORY_OFFER_DEAL_OF_FUN", 15, 15, 7f, 0f, ""),
                    new GameProductVo("OFFER_DEAL_OF_FUN_6", "golden_wheel6", "CATEGORY_OFFER_DEAL_OF_FUN", 20, 20, 9f, 0f, ""),
                    new GameProductVo("OFFER_DEAL_OF_FUN_7", "golden_wheel7", "CATEGORY_OFFER_DEAL_OF_FUN", 30, 30, 12.33333333f, 0f, ""),
                    new GameProductVo("OFFER_DEAL_OF_FUN_8", "golden_wheel8", "CATEGORY_OFFER_DEAL_OF_FUN", 40, 40, 14f, 0f, ""),

                    // CATEGORY CATEGORY_OFFER_BEST_DEAL SETUP
                    new GameProductVo("OFFER_SPECIAL_DEAL1", "OFFER_SPECIAL_DEAL1", "CATEGORY_OFFER_BEST_DEAL", 5, 1, 1f, 0, ""),
                    new GameProductVo("OFFER_SPECIAL_DEAL2", "OFFER_SPECIAL_DEAL2", "CATEGORY_OFFER_BEST_DEAL", 10, 1, 1f, 0, ""),
                    new GameProductVo("OFFER_SPECIAL_DEAL3", "OFFER_SPECIAL_DEAL3", "CATEGORY_OFFER_BEST_DEAL", 15, 1, 1f, 0, ""),
                    new GameProductVo("OFFER_SPECIAL_DEAL4", "OFFER_SPECIAL_DEAL4", "CATEGORY_OFFER_BEST_DEAL", 20, 1, 1f, 0, ""),
                    new GameProductVo("OFFER_SPECIAL_DEAL5", "OFFER_SPECIAL_DEAL5", "CATEGORY_OFFER_BEST_DEAL", 25, 1, 1f, 0, ""),
                    new GameProductVo("OFFER_SPECIAL_DEAL6", "OFFER_SPECIAL_DEAL6", "CATEGORY_OFFER_BEST_DEAL", 50, 1, 1f, 0, ""),
                    new GameProductVo("OFFER_SPECIAL_DEAL7", "OFFER_SPECIAL_DEAL7", "CATEGORY_OFFER_BEST_DEAL", 100, 1, 1.1f, 0, ""),

                     // CATEGORY CATEGORY_PIGGY SETUP
                    new GameProductVo("PIGGY_BANK_BREAK1", "break_piggy1", "CATEGORY_PIGGY", 3, 1, 0, 0, ""),
                    new GameProductVo("PIGGY_BANK_BREAK2", "break_piggy2", "CATEGORY_PIGGY", 6, 1, 0, 0, ""),
                    new GameProductVo("PIGGY_BANK_BREAK3", "break_piggy3", "CATEGORY_PIGGY", 12, 1, 0, 0, ""),
                    new GameProductVo("PIGGY_BANK_BREAK4", "break_piggy4", "CATEGORY_PIGGY", 24, 1, 0, 0, ""),

                    // CATEGORY CATEGORY_RESPIN SETUP
                    new GameProductVo("LUCKY_WHEEL_RESPIN_1", "respin_wheel",	"CATEGORY_RESPIN",				1, 1, 0, 0, ""),
                };

            }
            // Returns the cached list itself. The PIGGY_BANK_BREAK and OFFER_SPECIAL_DEAL first
            // arguments here are the ids used by GetPiggyDefinitions and GetBestDealDefinitions,
            // so renaming a row on one side needs the same change on the other. Literals such as
            // 5.666666667f carry more digits than a float holds and are rounded to the nearest
            // float.
            return _allGameProducts;
        }

        /// <summary>
        /// Cache for GetShopProgressIntervals, shared by both economy branches: whichever branch
        /// fills it first is what later calls get until forceRegen.
        /// </summary>
        private static List<LevelProgressIntervalVo> _shopProgressIntervalList;
        /// <summary>
        /// Returns the level-keyed shop table. The NEW_ECONOMY test runs before the cache test, but
        /// both branches check the same field, so once the list exists the flag is ignored; pass
        /// forceRegen after flipping NEW_ECONOMY to get the other scale.
        /// </summary>
        public static List<LevelProgressIntervalVo> GetShopProgressIntervals(bool forceRegen = false)
        {
            if (NEW_ECONOMY)
            {
                if (_shopProgressIntervalList.IsNullOrDestroyed() || forceRegen)
                {
                    // Rows are listed in ascending order of the first argument (0 to 1000) and the
                    // second argument steps 1, 10, 25, 50 as it grows. The amount is not
                    // monotonic: it drops from 10000 at row 0 to 2500 at row 40 before rising
                    // again, and rows 150/200 and 900/1000 repeat their amounts. 1l and 10l are
                    // long literals; the unsuffixed ints in later rows give the same values.
                    // Traced for NEW_ECONOMY, row 300 gives 25000 * 1000 = 25,000,000.
                    _shopProgressIntervalList = new List<LevelProgressIntervalVo>
                    {
                        new LevelProgressIntervalVo(   0, 1l, 10000 * ECO_MULTIPLIER_TEST),//level 1
                        new LevelProgressIntervalVo(  40, 10l, 2500 * ECO_MULTIPLIER_TEST),//level 40
                        new LevelProgressIntervalVo( 100, 10, 5000 * ECO_MULTIPLIER_TEST),//level 100
                        new LevelProgressIntervalVo(150, 10, 10000 * ECO_MULTIPLIER_TEST),//level 150
                        new LevelProgressIntervalVo(200, 10, 10000 * ECO_MULTIPLIER_TEST),//level 200
                        new LevelProgressIntervalVo(300, 10, 25000 * ECO_MULTIPLIER_TEST),//level 300
                        new LevelProgressIntervalVo(500, 25, 100000 * ECO_MULTIPLIER_TEST),//level 500
                        new LevelProgressIntervalVo(600, 25, 125000 * ECO_MULTIPLIER_TEST),//level 600
                        new LevelProgressIntervalVo(700, 25, 150000 * ECO_MULTIPLIER_TEST),//level 700
                        new LevelProgressIntervalVo(800, 50, 350000 * ECO_MULTIPLIER_TEST),//level 800
                        new LevelProgressIntervalVo(900, 50, 500000 * ECO_MULTIPLIER_TEST),//level 900
                        new LevelProgressIntervalVo(1000, 50, 500000 * ECO_MULTIPLIER_TEST),//level 1000
                    };
                }
            }
            else
            {
                if (_shopProgressIntervalList.IsNullOrDestroyed() || forceRegen)
                {
                    // Same rows as the NEW_ECONOMY branch with ECO_MULTIPLIER in place of
                    // ECO_MULTIPLIER_TEST, so every amount is a tenth: row 300 gives 25000 * 100 =
                    // 2,500,000.
                    _shopProgressIntervalList = new List<LevelProgressIntervalVo>
                    {
                        new LevelProgressIntervalVo(   0, 1l, 10000 * ECO_MULTIPLIER),//level 1
                        new LevelProgressIntervalVo(  40, 10l, 2500 * ECO_MULTIPLIER),//level 40
                        new LevelProgressIntervalVo( 100, 10, 5000 * ECO_MULTIPLIER),//level 100
                        new LevelProgressIntervalVo(150, 10, 10000 * ECO_MULTIPLIER),//level 150
                        new LevelProgressIntervalVo(200, 10, 10000 * ECO_MULTIPLIER),//level 200
                        new LevelProgressIntervalVo(300, 10, 25000 * ECO_MULTIPLIER),//level 300
                        new LevelProgressIntervalVo(500, 25, 100000 * ECO_MULTIPLIER),//level 500
                        new LevelProgressIntervalVo(600, 25, 125000 * ECO_MULTIPLIER),//level 600
                        new LevelProgressIntervalVo(700, 25, 150000 * ECO_MULTIPLIER),//level 700
                        new LevelProgressIntervalVo(800, 50, 350000 * ECO_MULTIPLIER),//level 800
                        new LevelProgressIntervalVo(900, 50, 500000 * ECO_MULTIPLIER),//level 900
                        new LevelProgressIntervalVo(1000, 50, 500000 * ECO_MULTIPLIER),//level 1000
                    };
                }
            }

            // Returns the shared cached list; edits made by a caller persist until the next
            // forceRegen.
            return _shopProgressIntervalList;
        }

        private static List<LevelProgressIntervalVo> _offerProgressIntervalList;
        /// <summary>
        /// Works like GetShopProgressIntervals with its own cache. Every amount in this table is
        /// 2.5 times the shop table's amount for the same row, e.g. row 40 is 6250 against 2500 and
        /// row 900 is 1,250,000 against 500,000 before scaling.
        /// </summary>
        public static List<LevelProgressIntervalVo> GetOfferProgressIntervals(bool forceRegen = false)
        {
            if (NEW_ECONOMY)
            {
                if (_offerProgressIntervalList.IsNullOrDestroyed() || forceRegen)
                {
                    _offerProgressIntervalList = new List<LevelProgressIntervalVo>
                    {
                        new LevelProgressIntervalVo(   0, 1l, 25000 * ECO_MULTIPLIER_TEST),//level 1
                        new LevelProgressIntervalVo(  40, 10l, 6250 * ECO_MULTIPLIER_TEST),//level 40
                        new LevelProgressIntervalVo( 100, 10, 12500 * ECO_MULTIPLIER_TEST),//level 100
                        new LevelProgressIntervalVo(150, 10, 25000 * ECO_MULTIPLIER_TEST),//level 150
                        new LevelProgressIntervalVo(200, 10, 25000 * ECO_MULTIPLIER_TEST),//level 200
                        new LevelProgressIntervalVo(300, 10, 62500 * ECO_MULTIPLIER_TEST),//level 300
                        new LevelProgressIntervalVo(500, 25, 250000 * ECO_MULTIPLIER_TEST),//level 500
                        new LevelProgressIntervalVo(600, 25, 312500 * ECO_MULTIPLIER_TEST),//level 600
                        new LevelProgressIntervalVo(700, 25, 375000 * ECO_MULTIPLIER_TEST),//level 700
                        new LevelProgressIntervalVo(800, 50, 875000 * ECO_MULTIPLIER_TEST),//level 800
                        new LevelProgressIntervalVo(900, 50, 1250000 * ECO_MULTIPLIER_TEST),//level 900
                        new LevelProgressIntervalVo(1000, 50, 1250000 * ECO_MULTIPLIER_TEST),//level 1000
                    };
                }
            }
            else
            {
                if (_offerProgressIntervalList.IsNullOrDestroyed() || forceRegen)
                {
                    // Old-economy copy: row 0 gives 25000 * 100 = 2,500,000, against 25,000,000 in
                    // the NEW_ECONOMY branch.
                    _offerProgressIntervalList = new List<LevelProgressIntervalVo>
                    {
                        new LevelProgressIntervalVo(   0, 1l, 25000 * ECO_MULTIPLIER),//level 1
                        new LevelProgressIntervalVo(  40, 10l, 6250 * ECO_MULTIPLIER),//level 40
                        new LevelProgressIntervalVo( 100, 10, 12500 * ECO_MULTIPLIER),//level 100
                        new LevelProgressIntervalVo(150, 10, 25000 * ECO_MULTIPLIER),//level 150
                        new LevelProgressIntervalVo(200, 10, 25000 * ECO_MULTIPLIER),//level 200
                        new LevelProgressIntervalVo(300, 10, 62500 * ECO_MULTIPLIER),//level 300
                        new LevelProgressIntervalVo(500, 25, 250000 * ECO_MULTIPLIER),//level 500
                        new LevelProgressIntervalVo(600, 25, 312500 * ECO_MULTIPLIER),//level 600
                        new LevelProgressIntervalVo(700, 25, 375000 * ECO_MULTIPLIER),//level 700
                        new LevelProgressIntervalVo(800, 50, 875000 * ECO_MULTIPLIER),//level 800
                        new LevelProgressIntervalVo(900, 50, 1250000 * ECO_MULTIPLIER),//level 900
                        new LevelProgressIntervalVo(1000, 50, 1250000 * ECO_MULTIPLIER),//level 1000
                    };
                }
            }
            return _offerProgressIntervalList;
        }

        /// <summary>
        /// Bet ladders keyed by SlotId; both branches build a single definition created with the id
        /// default.
        /// </summary>
        private static List<BetsConfigDefinitionVo> _betsConfigDefinitions;
        /// <summary>
        /// Holds the ladder picked by the most recent GetBetsConfigList call that found a match; a
        /// call that finds no match leaves it unchanged, so before any successful lookup it is
        /// null.
        /// </summary>
        private static List<BetsConfigVo> _currentBetsConfigList;
        /// <summary>
        /// Builds or reuses the ladder definitions, then picks the ladder for slotDefinitionId,
        /// falling back to default. Unlike the interval getters, the selection runs on every call
        /// even when the definitions are cached. The returned list is the one stored inside the
        /// definition, so changes to it alter the cached ladder.
        /// </summary>
        public static List<BetsConfigVo> GetBetsConfigList(string slotDefinitionId, bool forceRegen = false)
        {
            if (NEW_ECONOMY)
            {
                if (_betsConfigDefinitions.IsNullOrDestroyed() || forceRegen)
                {
                    // Twenty-five rows; the first argument rises from 1 to 1000, the second never
                    // decreases and the third rises on every row. Row 10 (first argument 20) gives
                    // 100 * 1000 = 100,000 and 10000 * 1000 = 10,000,000 here. The largest
                    // product, 500000000 * 1000 = 500,000,000,000, fits easily in long because
                    // ECO_MULTIPLIER_TEST is long.
                    _betsConfigDefinitions = new List<BetsConfigDefinitionVo>
                    {
                        new BetsConfigDefinitionVo( "default", new List<BetsConfigVo>
                        {

                            new BetsConfigVo(   1 ,    50 * ECO_MULTIPLIER_TEST,  	    50 * ECO_MULTIPLIER_TEST),//level bet 1
                            new BetsConfigVo(   3 ,    50 * ECO_MULTIPLIER_TEST,		  100 * ECO_MULTIPLIER_TEST),//level bet 2
                            new BetsConfigVo(   5 ,    50 * ECO_MULTIPLIER_TEST,      200 * ECO_MULTIPLIER_TEST),//level bet 3
                            new BetsConfigVo(   6 ,    50 * ECO_MULTIPLIER_TEST,      300 * ECO_MULTIPLIER_TEST),//level bet 4
                            new BetsConfigVo(   8 ,    50 * ECO_MULTIPLIER_TEST,      500 * ECO_MULTIPLIER_TEST),//level bet 5
                            new BetsConfigVo(  10 ,    50 * ECO_MULTIPLIER_TEST,     1000 * ECO_MULTIPLIER_TEST),//level bet 6
                            new BetsConfigVo(  12 ,    50 * ECO_MULTIPLIER_TEST,     2000 * ECO_MULTIPLIER_TEST),//level bet 7
                            new BetsConfigVo(  14 ,    50 * ECO_MULTIPLIER_TEST,     3000 * ECO_MULTIPLIER_TEST),//level bet 8
                            new BetsConfigVo(  16 ,    50 * ECO_MULTIPLIER_TEST,     5000 * ECO_MULTIPLIER_TEST),//level bet 9
                            new BetsConfigVo(  20 ,   100 * ECO_MULTIPLIER_TEST,    10000 * ECO_MULTIPLIER_TEST),//level bet 10
                            new BetsConfigVo(  30 ,   200 * ECO_MULTIPLIER_TEST,    20000 * ECO_MULTIPLIER_TEST),//level bet 11
                            new BetsConfigVo(  40 ,   300 * ECO_MULTIPLIER_TEST,    30000 * ECO_MULTIPLIER_TEST),//level bet 12
                            new BetsConfigVo(  50 ,   300 * ECO_MULTIPLIER_TEST,    50000 * ECO_MULTIPLIER_TEST),//level bet 13
                            new BetsConfigVo(  60 ,   500 * ECO_MULTIPLIER_TEST,   100000 * ECO_MULTIPLIER_TEST),//level bet 14
                            new BetsConfigVo(  80 ,   500 * ECO_MULTIPLIER_TEST,   200000 * ECO_MULTIPLIER_TEST),//level bet 15
                            new BetsConfigVo( 100 ,  1000 * ECO_MULTIPLIER_TEST,   500000 * ECO_MULTIPLIER_TEST),//level bet 16
                            new BetsConfigVo( 130 ,  1000 * ECO_MULTIPLIER_TEST,  1000000 * ECO_MULTIPLIER_TEST),//level bet 17
                            new BetsConfigVo( 160 ,  2000 * ECO_MULTIPLIER_TEST,  2000000 * ECO_MULTIPLIER_TEST),//level bet 18
                            new BetsConfigVo( 200 ,  3000 * ECO_MULTIPLIER_TEST,  5000000 * ECO_MULTIPLIER_TEST),//level bet 19
                            new BetsConfigVo( 300 ,  5000 * ECO_MULTIPLIER_TEST, 10000000 * ECO_MULTIPLIER_TEST),//level bet 20
                            new BetsConfigVo( 400 , 10000 * ECO_MULTIPLIER_TEST, 20000000 * ECO_MULTIPLIER_TEST),//level bet 21
                            new BetsConfigVo( 500 , 10000 * ECO_MULTIPLIER_TEST, 50000000 * ECO_MULTIPLIER_TEST),//level bet 22
                            new BetsConfigVo( 600 , 20000 * ECO_MULTIPLIER_TEST, 100000000 * ECO_MULTIPLIER_TEST),//level bet 23
                            new BetsConfigVo( 800 , 30000 * ECO_MULTIPLIER_TEST, 200000000 * ECO_MULTIPLIER_TEST),//level bet 24
                            new BetsConfigVo(1000 , 50000 * ECO_MULTIPLIER_TEST, 500000000 * ECO_MULTIPLIER_TEST),//level bet 25
                        })
                    };
                }
            }
            else
            {
                if (_betsConfigDefinitions.IsNullOrDestroyed() || forceRegen)
                {
                    // Same ladder at ECO_MULTIPLIER scale: the first row gives 50 * 100 = 5,000
                    // for both amounts and the last row gives 5,000,000 and 50,000,000,000.
                    _betsConfigDefinitions = new List<BetsConfigDefinitionVo>
                    {
                        new BetsConfigDefinitionVo( "default", new List<BetsConfigVo>
                        {

                            new BetsConfigVo(   1 ,    50 * ECO_MULTIPLIER,  	    50 * ECO_MULTIPLIER),//level bet 1
                            new BetsConfigVo(   3 ,    50 * ECO_MULTIPLIER,		  100 * ECO_MULTIPLIER),//level bet 2
                            new BetsConfigVo(   5 ,    50 * ECO_MULTIPLIER,      200 * ECO_MULTIPLIER),//level bet 3
                            new BetsConfigVo(   6 ,    50 * ECO_MULTIPLIER,      300 * ECO_MULTIPLIER),//level bet 4
                            new BetsConfigVo(   8 ,    50 * ECO_MULTIPLIER,      500 * ECO_MULTIPLIER),//level bet 5
                            new BetsConfigVo(  10 ,    50 * ECO_MULTIPLIER,     1000 * ECO_MULTIPLIER),//level bet 6
                            new BetsConfigVo(  12 ,    50 * ECO_MULTIPLIER,     2000 * ECO_MULTIPLIER),//level bet 7
                            new BetsConfigVo(  14 ,    50 * ECO_MULTIPLIER,     3000 * ECO_MULTIPLIER),//level bet 8
                            new BetsConfigVo(  16 ,    50 * ECO_MULTIPLIER,     5000 * ECO_MULTIPLIER),//level bet 9
                            new BetsConfigVo(  20 ,   100 * ECO_MULTIPLIER,    10000 * ECO_MULTIPLIER),//level bet 10
                            new BetsConfigVo(  30 ,   200 * ECO_MULTIPLIER,    20000 * ECO_MULTIPLIER),//level bet 11
                            new BetsConfigVo(  40 ,   300 * ECO_MULTIPLIER,    30000 * ECO_MULTIPLIER),//level bet 12
                            new BetsConfigVo(  50 ,   300 * ECO_MULTIPLIER,    50000 * ECO_MULTIPLIER),//level bet 13
                            new BetsConfigVo(  60 ,   500 * ECO_MULTIPLIER,   100000 * ECO_MULTIPLIER),//level bet 14
                            new BetsConfigVo(  80 ,   500 * ECO_MULTIPLIER,   200000 * ECO_MULTIPLIER),//level bet 15
                            new BetsConfigVo( 100 ,  1000 * ECO_MULTIPLIER,   500000 * ECO_MULTIPLIER),//level bet 16
                            new BetsConfigVo( 130 ,  1000 * ECO_MULTIPLIER,  1000000 * ECO_MULTIPLIER),//level bet 17
                            new BetsConfigVo( 160 ,  2000 * ECO_MULTIPLIER,  2000000 * ECO_MULTIPLIER),//level bet 18
                            new BetsConfigVo( 200 ,  3000 * ECO_MULTIPLIER,  5000000 * ECO_MULTIPLIER),//level bet 19
                            new BetsConfigVo( 300 ,  5000 * ECO_MULTIPLIER, 10000000 * ECO_MULTIPLIER),//level bet 20
                            new BetsConfigVo( 400 , 10000 * ECO_MULTIPLIER, 20000000 * ECO_MULTIPLIER),//level bet 21
                            new BetsConfigVo( 500 , 10000 * ECO_MULTIPLIER, 50000000 * ECO_MULTIPLIER),//level bet 22
                            new BetsConfigVo( 600 , 20000 * ECO_MULTIPLIER, 100000000 * ECO_MULTIPLIER),//level bet 23
                            new BetsConfigVo( 800 , 30000 * ECO_MULTIPLIER, 200000000 * ECO_MULTIPLIER),//level bet 24
                            new BetsConfigVo(1000 , 50000 * ECO_MULTIPLIER, 500000000 * ECO_MULTIPLIER),//level bet 25
                        })
                    };
                }
            }
            
            // Both branches above build a one-entry list, so this test passes whenever the cache
            // was filled here; the else branch is reached only if the cached list has become
            // empty, such as after a caller cleared it.
            if (_betsConfigDefinitions.Count > 0)
            {
                // First throws InvalidOperationException when nothing matches, so the Any check
                // must run before it; together they scan the definitions twice.
                if (_betsConfigDefinitions.Any(x => x.SlotId == slotDefinitionId))
                {
                    _currentBetsConfigList = _betsConfigDefinitions.First(x => x.SlotId == slotDefinitionId).BetsConfigList;
                }
                else
                {
                    // Reassigning the parameter affects only this call; it redirects the lookup to
                    // the default ladder when the requested slot id has no entry.
                    slotDefinitionId = "default";
                    // If no default entry exists either, nothing is assigned and the method
                    // returns the ladder left by an earlier call, or null if there was none.
                    if (_betsConfigDefinitions.Any(x => x.SlotId == slotDefinitionId))
                    {
                        _currentBetsConfigList = _betsConfigDefinitions.First(x => x.SlotId == slotDefinitionId).BetsConfigList;
                    }
                }
            }
            else
            {
                // A single fallback row with raw values 50 and 50, not multiplied by either
                // economy multiplier unlike every row in the built ladders; it is a new list each
                // time and is not stored in _betsConfigDefinitions.
                _currentBetsConfigList = new List<BetsConfigVo> {  new BetsConfigVo(1, 50, 50) };
            }

            // Returns a reference into the cached definitions (or the fallback list), not a copy.
            return _currentBetsConfigList;
        }

        // PLAYER/INCOME LEVEL UP
        private static List<LevelProgressIntervalVo> _incomeLevelUpIntervalList;
        /// <summary>
        /// Same build-once pattern as the other interval getters, with NEW_ECONOMY choosing the
        /// scale only while the cache is being filled. The second argument stays small (1, 2, 5,
        /// 10, 25) compared with the shop table, and the amount rises on every row; e.g. row 140
        /// gives 15000 * 100 = 1,500,000 in the old economy.
        /// </summary>
        public static List<LevelProgressIntervalVo> GetIncomeLevelUpProgressIntervals(bool forceRegen = false)
        {
            if (NEW_ECONOMY)
            {
                if (_incomeLevelUpIntervalList.IsNullOrDestroyed() || forceRegen)
                {
                    // Fourteen rows; 0 * ECO_MULTIPLIER_TEST keeps the first amount at zero in
                    // both economies, so scaling does not change it.
                    _incomeLevelUpIntervalList = new List<LevelProgressIntervalVo>
                    {
                        new LevelProgressIntervalVo(   0, 1l, 0 * ECO_MULTIPLIER_TEST),//level 1
                        new LevelProgressIntervalVo(  10, 1l, 100 * ECO_MULTIPLIER_TEST),//level 10
                        new LevelProgressIntervalVo( 20,  1, 400 * ECO_MULTIPLIER_TEST),//level 20
                        new LevelProgressIntervalVo( 30,  1, 750 * ECO_MULTIPLIER_TEST),//level 30
                        new LevelProgressIntervalVo( 40,  2, 1500 * ECO_MULTIPLIER_TEST),//level 40
                        new LevelProgressIntervalVo( 80,  2, 3000 * ECO_MULTIPLIER_TEST),//level 80
                        new LevelProgressIntervalVo(100,  2, 5000 * ECO_MULTIPLIER_TEST),//level 100
                        new LevelProgressIntervalVo(140,  5, 15000 * ECO_MULTIPLIER_TEST),//level 140
                        new LevelProgressIntervalVo(220,  5, 25000 * ECO_MULTIPLIER_TEST),//level 220
                        new LevelProgressIntervalVo(300, 10, 75000 * ECO_MULTIPLIER_TEST),//level 300
                        new LevelProgressIntervalVo(400, 10, 100000 * ECO_MULTIPLIER_TEST),//level 400
                        new LevelProgressIntervalVo(550, 10, 130000 * ECO_MULTIPLIER_TEST),//level 550
                        new LevelProgressIntervalVo(700, 25, 500000 * ECO_MULTIPLIER_TEST),//level 700
                        new LevelProgressIntervalVo(1000, 25, 650000 * ECO_MULTIPLIER_TEST),//level 1000
                    };
                }
            }
            else
            {
                if (_incomeLevelUpIntervalList.IsNullOrDestroyed() || forceRegen)
                {
                    _incomeLevelUpIntervalList = new List<LevelProgressIntervalVo>
                    {
                        new LevelProgressIntervalVo(   0, 1l, 0 * ECO_MULTIPLIER),//level 1
                        new LevelProgressIntervalVo(  10, 1l, 100 * ECO_MULTIPLIER),//level 10
                        new LevelProgressIntervalVo( 20,  1, 400 * ECO_MULTIPLIER),//level 20
                        new LevelProgressIntervalVo( 30,  1, 750 * ECO_MULTIPLIER),//level 30
                        new LevelProgressIntervalVo( 40,  2, 1500 * ECO_MULTIPLIER),//level 40
                        new LevelProgressIntervalVo( 80,  2, 3000 * ECO_MULTIPLIER),//level 80
                        new LevelProgressIntervalVo(100,  2, 5000 * ECO_MULTIPLIER),//level 100
                        new LevelProgressIntervalVo(140,  5, 15000 * ECO_MULTIPLIER),//level 140
                        new LevelProgressIntervalVo(220,  5, 25000 * ECO_MULTIPLIER),//level 220
                        new LevelProgressIntervalVo(300, 10, 75000 * ECO_MULTIPLIER),//level 300
                        new LevelProgressIntervalVo(400, 10, 100000 * ECO_MULTIPLIER),//level 400
                        new LevelProgressIntervalVo(550, 10, 130000 * ECO_MULTIPLIER),//level 550
                        new LevelProgressIntervalVo(700, 25, 500000 * ECO_MULTIPLIER),//level 700
                        new LevelProgressIntervalVo(1000, 25, 650000 * ECO_MULTIPLIER),//level 1000
                    };
                }

            }
            // Returns the shared cached list.
            return _incomeLevelUpIntervalList;
        }


        /// <summary>
        /// Holds only the table built by the latest GetLuckyWheelDefinitionList call; the method
        /// overwrites it each time and never reads it back as a cache.
        /// </summary>
        private static List<WheelDefinition> _luckyWheelDefinition;
        /// <summary>
        /// Rebuilds one of two ten-row tables on every call, chosen by whether collectedSpin is
        /// exactly 0, and stores it before returning it; there is no forceRegen and NEW_ECONOMY
        /// plays no part. Any non-zero collectedSpin, negative values included, picks the second
        /// table. Both tables share the first and third arguments (10 down to 1, and 0.25 up to
        /// 3.00) and differ only in the second.
        /// </summary>
        public static List<WheelDefinition> GetLuckyWheelDefinitionList(int collectedSpin)
        {
            if(collectedSpin == 0)
            {
                // Only the rows with first argument 3, 2 and 1 have a non-zero second argument
                // here: 0.3 + 0.35 + 0.35 = 1.0, the total the comment asks for, leaving the other
                // seven rows at zero.
                _luckyWheelDefinition = new List<WheelDefinition>
                {
                    // Percentage should sum to 100%
                    new WheelDefinition(10, 0, 0.25f),
                    new WheelDefinition(9,0, 0.30f),
                    new WheelDefinition(8, 0,0.35f),
                    new WheelDefinition(7, 0, 0.40f),
                    new WheelDefinition(6, 0, 0.55f),
                    new WheelDefinition(5, 0, 0.75f),
                    new WheelDefinition(4, 0, 1.00f),
                    new WheelDefinition(3, 0.3f, 1.40f),
                    new WheelDefinition(2, 0.35f, 2.00f),
                    new WheelDefinition(1,0.35f, 3.00f)
                };
            }
            else
            {
                // Every row has a non-zero second argument: 3 × 0.09 + 2 × 0.10 + 3 × 0.11 + 2 ×
                // 0.1 = 0.27 + 0.20 + 0.33 + 0.20 = 1.00; summed as floats at runtime the total
                // may differ from 1 by a tiny rounding error.
                _luckyWheelDefinition = new List<WheelDefinition>
                {
                    // Percentage should sum to 100%
                    new WheelDefinition(10, 0.09f, 0.25f),
                    new WheelDefinition(9,0.09f, 0.30f),
                    new WheelDefinition(8, 0.09f,0.35f),
                    new WheelDefinition(7, 0.10f, 0.40f),
                    new WheelDefinition(6, 0.10f, 0.55f),
                    new WheelDefinition(5, 0.11f, 0.75f),
                    new WheelDefinition(4, 0.11f, 1.00f),
                    new WheelDefinition(3, 0.11f, 1.40f),
                    new WheelDefinition(2, 0.1f, 2.00f),
                    new WheelDefinition(1, 0.1f, 3.00f)
                };
            }
            
            
            // A fresh list on every call, so a caller that keeps one is unaffected by later calls,
            // unlike the cached getters.
            return _luckyWheelDefinition;
        }

        private static List<WheelDefinition> _wheelDealOfFunDefinition;
        /// <summary>
        /// Cached like the interval getters but with no NEW_ECONOMY branch. Its rows carry the same
        /// values as the non-zero-spin lucky wheel table but live in a separate list, so editing
        /// one does not change the other.
        /// </summary>
        public static List<WheelDefinition> GetWheelDealOfFunDefinitionList(bool forceRegen = false)
        {
            //Percentage distribution
            if (_wheelDealOfFunDefinition.IsNullOrDestroyed() || forceRegen)
            {
                _wheelDealOfFunDefinition = new List<WheelDefinition>
            {
                // Percentage should sum to 100%
                new WheelDefinition(10, 0.09f, 0.25f),
                new WheelDefinition(9,0.09f, 0.30f),
                new WheelDefinition(8, 0.09f,0.35f),
                new WheelDefinition(7, 0.10f, 0.40f),
                new WheelDefinition(6, 0.10f, 0.55f),
                new WheelDefinition(5, 0.11f, 0.75f),
                new WheelDefinition(4, 0.11f, 1.00f),
                new WheelDefinition(3, 0.11f, 1.40f),
                new WheelDefinition(2, 0.1f, 2.00f),
                new WheelDefinition(1,0.1f, 3.00f)
            };
            

            }
            // Returns the shared cached list.
            return _wheelDealOfFunDefinition;
        }


        // PLAYER INCOME HOURLY
        private static List<LevelProgressIntervalVo> _incomeHourlyIntervalList;
        /// <summary>
        /// Hourly income table with the same caching and scale choice as the other interval
        /// getters. Thirteen rows whose amounts rise from 0 to 7,000,000 before scaling; e.g. row
        /// 500 gives 1400000 * 100 = 140,000,000 in the old economy.
        /// </summary>
        public static List<LevelProgressIntervalVo> GetIncomeHourlyProgressIntervals(bool forceRegen = false)
        {
            if (NEW_ECONOMY)
            {
                if (_incomeHourlyIntervalList.IsNullOrDestroyed() || forceRegen)
                {
                    // Like the level-up income table, row 0 is 0 in both economies because zero
                    // times either multiplier stays zero.
                    _incomeHourlyIntervalList = new List<LevelProgressIntervalVo>
                    {
                        new LevelProgressIntervalVo(0,     1,   0* ECO_MULTIPLIER_TEST),
                        new LevelProgressIntervalVo(10,    1,   2800* ECO_MULTIPLIER_TEST),
                        new LevelProgressIntervalVo(20,    1,   4200* ECO_MULTIPLIER_TEST),
                        new LevelProgressIntervalVo(40,    2,   7000* ECO_MULTIPLIER_TEST),
                        new LevelProgressIntervalVo(60,    2,   11200* ECO_MULTIPLIER_TEST),
                        new LevelProgressIntervalVo(80,    5,   35000* ECO_MULTIPLIER_TEST),
                        new LevelProgressIntervalVo(100,   5,   42000* ECO_MULTIPLIER_TEST),
                        new LevelProgressIntervalVo(160,  10,   140000* ECO_MULTIPLIER_TEST),
                        new LevelProgressIntervalVo(260,  10,   280000* ECO_MULTIPLIER_TEST),
                        new LevelProgressIntervalVo(300,  10,   350000* ECO_MULTIPLIER_TEST),
                        new LevelProgressIntervalVo(500,  25,   1400000* ECO_MULTIPLIER_TEST),
                        new LevelProgressIntervalVo(800,  50,   4200000* ECO_MULTIPLIER_TEST),
                        new LevelProgressIntervalVo(1000, 50,   7000000* ECO_MULTIPLIER_TEST),
                    };
                }
            }
            else
            {
                if (_incomeHourlyIntervalList.IsNullOrDestroyed() || forceRegen)
                {
                    _incomeHourlyIntervalList = new List<LevelProgressIntervalVo>
                    {
                        new LevelProgressIntervalVo(0,     1,   0* ECO_MULTIPLIER),
                        new LevelProgressIntervalVo(10,    1,   2800* ECO_MULTIPLIER),
                        new LevelProgressIntervalVo(20,    1,   4200* ECO_MULTIPLIER),
                        new LevelProgressIntervalVo(40,    2,   7000* ECO_MULTIPLIER),
                        new LevelProgressIntervalVo(60,    2,   11200* ECO_MULTIPLIER),
                        new LevelProgressIntervalVo(80,    5,   35000* ECO_MULTIPLIER),
                        new LevelProgressIntervalVo(100,   5,   42000* ECO_MULTIPLIER),
                        new LevelProgressIntervalVo(160,  10,   140000* ECO_MULTIPLIER),
                        new LevelProgressIntervalVo(260,  10,   280000* ECO_MULTIPLIER),
                        new LevelProgressIntervalVo(300,  10,   350000* ECO_MULTIPLIER),
                        new LevelProgressIntervalVo(500,  25,   1400000* ECO_MULTIPLIER),
                        new LevelProgressIntervalVo(800,  50,   4200000* ECO_MULTIPLIER),
                        new LevelProgressIntervalVo(1000, 50,   7000000* ECO_MULTIPLIER),
                    };
                }
            }
            // Returns the shared cached list.
            return _incomeHourlyIntervalList;
        }
        /// <summary>
        /// Returns a fixed fraction that depends on neither NEW_ECONOMY nor the hourly table.
        /// </summary>
        public static double GetIncomeHourlyPercBasic()
        {
            // Both literals are double, so the division keeps the fraction: 500 / 7000 ≈ 0.0714,
            // about 7.14%; with int literals the division would truncate to 0.
            return 500.0 / 7000.0;
        }

        /// <summary>
        /// Both branches return 10800 seconds, 3 × 3600, so NEW_ECONOMY does not change the result.
        /// </summary>
        public static long GetTimeForLuckyWheelSeconds()
        {
            if (NEW_ECONOMY)
            {
                return 10800;//3h =10800 3600*3
            }
            else
            {
                return 10800;//3h =10800 3600*3
            }
        }

        /// <summary>
        /// A fixed period that ignores NEW_ECONOMY.
        /// </summary>
        public static long GetShopDailyBonusSeconds()
        {
            return 79200;//22h 3600*22
        }

        private static List<LevelProgressIntervalVo> _dealOfFunIntervalList;
        /// <summary>
        /// Deal-of-fun table with its own cache. Each amount is five times the shop table's amount
        /// for the same row (50000 against 10000 at row 0, 2,500,000 against 500,000 at row 900).
        /// </summary>
        public static List<LevelProgressIntervalVo> GetDealOfFunProgressIntervals(bool forceRegen = false)
        {
            if (NEW_ECONOMY)
            {
                if (_dealOfFunIntervalList.IsNullOrDestroyed() || forceRegen)
                {
                    // Traced for NEW_ECONOMY: the first row gives 50000 * 1000 = 50,000,000 and
                    // the last 2500000 * 1000 = 2,500,000,000, which needs long since it exceeds
                    // int's maximum of about 2.1 billion.
                    _dealOfFunIntervalList = new List<LevelProgressIntervalVo>
                    {
                        new LevelProgressIntervalVo(0, 1,   50000 * ECO_MULTIPLIER_TEST),//level 1
                        new LevelProgressIntervalVo(40,10,  12500 * ECO_MULTIPLIER_TEST),//level 40
                        new LevelProgressIntervalVo(100,10,  25000 * ECO_MULTIPLIER_TEST),//level 100
                        new LevelProgressIntervalVo(150,10,  50000 * ECO_MULTIPLIER_TEST),//level 150
                        new LevelProgressIntervalVo(200,10,  50000 * ECO_MULTIPLIER_TEST),//level 200
                        new LevelProgressIntervalVo(300,10,  125000 * ECO_MULTIPLIER_TEST),//level 300
                        new LevelProgressIntervalVo(500,25,  500000 * ECO_MULTIPLIER_TEST),//level 500
                        new LevelProgressIntervalVo(600,25,  625000 * ECO_MULTIPLIER_TEST),//level 600
                        new LevelProgressIntervalVo(700,25,  750000 * ECO_MULTIPLIER_TEST),//level 700
                        new LevelProgressIntervalVo(800,     50,  1750000 * ECO_MULTIPLIER_TEST),//level 800
                        new LevelProgressIntervalVo(900,     50,  2500000 * ECO_MULTIPLIER_TEST),//level 900
                        new LevelProgressIntervalVo(1000,     50,  2500000 * ECO_MULTIPLIER_TEST),//level 1000
                    };
                }
            }
            else
            {
                if (_dealOfFunIntervalList.IsNullOrDestroyed() || forceRegen)
                {
                    _dealOfFunIntervalList = new List<LevelProgressIntervalVo>
                    {
                        new LevelProgressIntervalVo(0, 1,   50000 * ECO_MULTIPLIER),//level 1
                        new LevelProgressIntervalVo(40,10,  12500 * ECO_MULTIPLIER),//level 40
                        new LevelProgressIntervalVo(100,10,  25000 * ECO_MULTIPLIER),//level 100
                        new LevelProgressIntervalVo(150,10,  50000 * ECO_MULTIPLIER),//level 150
                        new LevelProgressIntervalVo(200,10,  50000 * ECO_MULTIPLIER),//level 200
                        new LevelProgressIntervalVo(300,10,  125000 * ECO_MULTIPLIER),//level 300
                        new LevelProgressIntervalVo(500,25,  500000 * ECO_MULTIPLIER),//level 500
                        new LevelProgressIntervalVo(600,25,  625000 * ECO_MULTIPLIER),//level 600
                        new LevelProgressIntervalVo(700,25,  750000 * ECO_MULTIPLIER),//level 700
                        new LevelProgressIntervalVo(800,     50,  1750000 * ECO_MULTIPLIER),//level 800
                        new LevelProgressIntervalVo(900,     50,  2500000 * ECO_MULTIPLIER),//level 900
                        new LevelProgressIntervalVo(1000,     50,  2500000 * ECO_MULTIPLIER),//level 1000
                    };
                }
            }
            return _dealOfFunIntervalList;
        }

        private static List<LevelProgressIntervalVo> _bestDealCreditsLimitIntervalList;
        /// <summary>
        /// Holds a separately cached copy with the same rows and amounts as the shop table, so the
        /// two lists are distinct objects and a change to one leaves the other as it is.
        /// </summary>
        public static List<LevelProgressIntervalVo> GeBestDealCreditsLimitIntervals(bool forceRegen = false)
        {
            if (NEW_ECONOMY)
            {
                if (_bestDealCreditsLimitIntervalList.IsNullOrDestroyed() || forceRegen)
                {
                    _bestDealCreditsLimitIntervalList = new List<LevelProgressIntervalVo>
                    {
                        new LevelProgressIntervalVo(   0, 1l, 10000 * ECO_MULTIPLIER_TEST),//level 1
                        new LevelProgressIntervalVo(  40, 10l, 2500 * ECO_MULTIPLIER_TEST),//level 40
                        new LevelProgressIntervalVo( 100, 10, 5000 * ECO_MULTIPLIER_TEST),//level 100
                        new LevelProgressIntervalVo(150, 10, 10000 * ECO_MULTIPLIER_TEST),//level 150
                        new LevelProgressIntervalVo(200, 10, 10000 * ECO_MULTIPLIER_TEST),//level 200
                        new LevelProgressIntervalVo(300, 10, 25000 * ECO_MULTIPLIER_TEST),//level 300
                        new LevelProgressIntervalVo(500, 25, 100000 * ECO_MULTIPLIER_TEST),//level 500
                        new LevelProgressIntervalVo(600, 25, 125000 * ECO_MULTIPLIER_TEST),//level 600
                        new LevelProgressIntervalVo(700, 25, 150000 * ECO_MULTIPLIER_TEST),//level 700
                        new LevelProgressIntervalVo(800, 50, 350000 * ECO_MULTIPLIER_TEST),//level 800
                        new LevelProgressIntervalVo(900, 50, 500000 * ECO_MULTIPLIER_TEST),//level 900
                        new LevelProgressIntervalVo(1000, 50, 500000 * ECO_MULTIPLIER_TEST),//level 1000
                    };
                }
            }
            else
            {
                if (_bestDealCreditsLimitIntervalList.IsNullOrDestroyed() || forceRegen)
                {
                    _bestDealCreditsLimitIntervalList = new List<LevelProgressIntervalVo>
                    {
                        new LevelProgressIntervalVo(   0, 1l, 10000 * ECO_MULTIPLIER),//level 1
                        new LevelProgressIntervalVo(  40, 10l, 2500 * ECO_MULTIPLIER),//level 40
                        new LevelProgressIntervalVo( 100, 10, 5000 * ECO_MULTIPLIER),//level 100
                        new LevelProgressIntervalVo(150, 10, 10000 * ECO_MULTIPLIER),//level 150
                        new LevelProgressIntervalVo(200, 10, 10000 * ECO_MULTIPLIER),//level 200
                        new LevelProgressIntervalVo(300, 10, 25000 * ECO_MULTIPLIER),//level 300
                        new LevelProgressIntervalVo(500, 25, 100000 * ECO_MULTIPLIER),//level 500
                        new LevelProgressIntervalVo(600, 25, 125000 * ECO_MULTIPLIER),//level 600
                        new LevelProgressIntervalVo(700, 25, 150000 * ECO_MULTIPLIER),//level 700
                        new LevelProgressIntervalVo(800, 50, 350000 * ECO_MULTIPLIER),//level 800
                        new LevelProgressIntervalVo(900, 50, 500000 * ECO_MULTIPLIER),//level 900
                        new LevelProgressIntervalVo(1000, 50, 500000 * ECO_MULTIPLIER),//level 1000
                    };
                }

            }
            return _bestDealCreditsLimitIntervalList;
        }

        /// <summary>
        /// Builds a new list on every call, with no cache and no NEW_ECONOMY check. The seven ids
        /// match the CATEGORY_OFFER_BEST_DEAL product ids in GetAllGameProducts.
        /// </summary>
        public static List<BestDealDefinition> GetBestDealDefinitions()
        {
            // The float pairs rise row by row and leave gaps between rows, e.g. 30 to 80 then 160
            // to 300; the last row's 999999 is far above every other bound.
            List<BestDealDefinition> prices = new List<BestDealDefinition>() {
                new BestDealDefinition("OFFER_SPECIAL_DEAL1", 30f,   80f), //1
                new BestDealDefinition("OFFER_SPECIAL_DEAL2", 160f,  300f), //2
                new BestDealDefinition("OFFER_SPECIAL_DEAL3", 400f,  500f), //3
                new BestDealDefinition("OFFER_SPECIAL_DEAL4", 700f,  900f), //4
                new BestDealDefinition("OFFER_SPECIAL_DEAL5", 1200f, 1500f), //5
                new BestDealDefinition("OFFER_SPECIAL_DEAL6", 2500f, 4500f), //6
                new BestDealDefinition("OFFER_SPECIAL_DEAL7", 6000f, 999999f), //7
            };

            return prices;
        }

        // pop ups
        private static List<SpecialOfferDefinition> _specialOfferDefinitionsList;
        /// <summary>
        /// Builds the popup trigger definitions once, in a fixed order, and returns the cached
        /// list; forceRegen rebuilds it and NEW_ECONOMY is not read. Several SpecialOfferDefinition
        /// constructor shapes appear: a single Condition, a flat List&lt;Condition&gt;, or a
        /// List&lt;List&lt;Condition&gt;&gt; of inner lists, with optional trailing int and bool
        /// arguments. The order of the Add calls is the order of the list.
        /// </summary>
        public static List<SpecialOfferDefinition> GetSpecialOfferDefinitions(bool forceRegen = false)
        {
            if (_specialOfferDefinitionsList.IsNullOrDestroyed() || forceRegen)
            {
                // A fresh list replaces the old one on rebuild, so references held from an earlier
                // call keep the old definitions.
                _specialOfferDefinitionsList = new List<SpecialOfferDefinition>();

                // back buffer first
                _specialOfferDefinitionsList.Add(new SpecialOfferDefinition("bestDeal",
                    new List<Condition>
                    {
                        new ConditionBestDeal(3), // after atleast 3rd spin
                        new ConditionBasic(int.MaxValue, 1, 0, 0,0, 0,1) // zero cooldown
                    },
                    "SpecialOffer/BestDealPopup", 0));

			    // Three inner condition lists share one popup path and a trailing 1800 (30 × 60).
			    // The pointer conditions take {4}, {1,3} and {2,3} with number pairs 0,0; 1,2; and
			    // 1,int.MaxValue, and only the first two inner lists add a LIMIT ConditionProduct.
			    _specialOfferDefinitionsList.Add(new SpecialOfferDefinition(
                    "specialOffer",
                    new List<List<Condition>>
                    {
                        new List<Condition>
                        {
                            // 10800 is 3 hours; the third inner list uses 43200, 12 hours.
                            // int.MaxValue in the first ConditionBasic argument appears in every
                            // definition except CrossPromo, which uses 2 and 1 there.
                            new ConditionBasic(int.MaxValue, 1, 0, 0,10800, 1,1),
                            new ConditionLuckyWheelPointer(new List<int>{4}, 0, 0),
                            new ConditionProduct(1, false, ConditionProduct.ConditionType.LIMIT)
                        },
                        new List<Condition>
                        {
                            new ConditionBasic(int.MaxValue, 1, 0, 0,10800, 1,1),
                            new ConditionLuckyWheelPointer(new List<int>{1,3}, 1, 2),
                            new ConditionProduct(1, false, ConditionProduct.ConditionType.LIMIT)
                        },
                        new List<Condition>
                        {
                            new ConditionBasic(int.MaxValue, 1, 0, 0,43200, 1,1),               
                            new ConditionLuckyWheelPointer(new List<int>{2,3}, 1, int.MaxValue)
                        }
                    },
                    "SpecialOffer/SpecialOfferPopup",
                    1800));

                // Shaped like specialOffer with the same 1800 trailing value. It differs in its
                // pointer lists, in a last ConditionBasic argument of 0.5f instead of 1 in the
                // second and third inner lists, and in a PREREQUISITE ConditionProduct with true
                // in the second list, where specialOffer uses only LIMIT with false.
                _specialOfferDefinitionsList.Add(new SpecialOfferDefinition(
                    "specialOfferBig",
                    new List<List<Condition>>
                    {
                        new List<Condition>
                        {
                            // 10800 is 3 hours here and 43200 in the next two lists is 12 hours;
                            // in the second list the ConditionProduct comes before the pointer
                            // condition, the reverse of the first list.
                            new ConditionBasic(int.MaxValue, 1, 0, 0, 10800, 1,1),
                            new ConditionLuckyWheelPointer(new List<int>{2}, 1, 2),
                            new ConditionProduct(1,false, ConditionProduct.ConditionType.LIMIT)
                        },
                        new List<Condition>
                        {
                            new ConditionBasic(int.MaxValue, 1, 0, 0, 43200, 1,0.5f),
                            new ConditionProduct(1,true, ConditionProduct.ConditionType.PREREQUISITE),
                            new ConditionLuckyWheelPointer(new List<int>{2,3}, 1, 2)
                        },
                        new List<Condition>
                        {
                            new ConditionBasic(int.MaxValue, 1, 0, 0, 43200, 1,0.5f),
                            new ConditionLuckyWheelPointer(new List<int>{2,3}, 3, int.MaxValue)
                        }
                    },
                    "SpecialOffer/SpecialOfferBigPopup",
                    1800));

                // respinOffer, dealOfFun and choose3 use the single-Condition overload with
                // identical ConditionBasic arguments and no trailing int; the first two popup
                // paths lack the SpecialOffer/ prefix that choose3's has.
                _specialOfferDefinitionsList.Add(new SpecialOfferDefinition("respinOffer",
                    new ConditionBasic(int.MaxValue, 1, 0, 0, 0,0,1), "LuckyWheelPopup"));

                _specialOfferDefinitionsList.Add(new SpecialOfferDefinition("dealOfFun",
                    new ConditionBasic(int.MaxValue, 1, 0, 0, 0,0,1), "DealOfFunPopUp"));

                // balance2 passes 2 as the second ConditionBasic argument, the only definition
                // where that argument is not 1, with 0.5f as the last.
                _specialOfferDefinitionsList.Add(new SpecialOfferDefinition("balance2",
                    new List<Condition>{ new ConditionBasic(int.MaxValue, 2, 0, 0, 0,0,0.5f) },
                    "SpecialOffer/Balance2Popup"));

                _specialOfferDefinitionsList.Add(new SpecialOfferDefinition("choose3",
               new ConditionBasic(int.MaxValue, 1, 0, 0, 0,0,1), "SpecialOffer/Choose3Popup"));

                // Flat-list form with no trailing int; the popup path has no SpecialOffer/ prefix,
                // like respinOffer and dealOfFun.
                _specialOfferDefinitionsList.Add(new SpecialOfferDefinition("piggyFull",
                    new List<Condition> { new ConditionPiggyFull(),
                        new ConditionBasic(int.MaxValue, 1, 0, 0,600, 3,1) }, // right now can open after 10 minutes and 3 times because no skip spins condtion,
                    "PiggyBankFullPopup"));

                // CrossPromo is the only definition passing both trailing arguments (0 and true).
                // Each of its three inner lists includes ConditionCrossPromo; the second and third
                // split on ConditionPlayer at the same value 42 with LESS and GREAT_EQ, and carry
                // last ConditionBasic arguments of 0.4f and 0.2f.
                _specialOfferDefinitionsList.Add(new SpecialOfferDefinition("CrossPromo",
                    new List<List<Condition>>
                    {
                        new List<Condition>
                        {
                            // The first inner list reuses the {4}, 0, 0 lucky-wheel pointer from
                            // specialOffer's first list, with a first ConditionBasic argument of 2
                            // rather than int.MaxValue.
                            new ConditionBasic(2, 1, 0, 0, 0,0,1),
                            new ConditionCrossPromo(),
                            new ConditionLuckyWheelPointer(new List<int>{4}, 0, 0)
                        },
                        new List<Condition>
                        {
                            new ConditionBasic(2, 1, 0, 0, 0,0,0.4f),
                            new ConditionCrossPromo(),
                            new ConditionPlayer(42, ConditionPlayer.Compare.LESS)
                        },
                        new List<Condition>
                        {
                            new ConditionBasic(1, 1, 0, 0, 0,0,0.2f),
                            new ConditionCrossPromo(),
                            new ConditionPlayer(42, ConditionPlayer.Compare.GREAT_EQ)
                        }
                    },
                    "CrossPromoPopUp",0,true));
            }

            // Returns the cached shared list; the definitions are not copied.
            return _specialOfferDefinitionsList;
        }

        private static List<PiggyDefinition> _piggyDefinitionsList;
        /// <summary>
        /// Piggy stages, built once without NEW_ECONOMY and cached until forceRegen. Each of the
        /// four product ids has stages 1 to 3, and within one product the fourth argument of a
        /// stage equals the third of the next, e.g. PIGGY_BANK_BREAK3 runs 10 to 200, 200 to 300,
        /// 300 to 400, so stage bounds chain without gaps. Both floats shrink from stage to stage,
        /// and the last int is 14400, 43200 then 86400 seconds, that is 4, 12 and 24 hours.
        /// </summary>
        public static List<PiggyDefinition> GetPiggyDefinitions(bool forceRegen = false)
        {
            if (_piggyDefinitionsList.IsNullOrDestroyed() || forceRegen)
            {
                // The first stage's lower bound grows with the product (1, 3, 10, 30), as does the
                // third stage's upper bound (40, 120, 400, 1200); each id appears three times,
                // once per stage.
                _piggyDefinitionsList = new List<PiggyDefinition>
                {
                    new PiggyDefinition("PIGGY_BANK_BREAK1", 1, 1,  20,    0.75f, 0.1f,    14400),
                    new PiggyDefinition("PIGGY_BANK_BREAK1", 2, 20, 30,    0.3f,0.03f,     43200), //12h
                    new PiggyDefinition("PIGGY_BANK_BREAK1", 3, 30, 40,	    0.2f,0.01f,     86400), //24h

                    new PiggyDefinition("PIGGY_BANK_BREAK2", 1, 3, 60,     1f,0.15f,       14400),
                    new PiggyDefinition("PIGGY_BANK_BREAK2", 2, 60, 90,     0.4f,0.04f,     43200), //12h
                    new PiggyDefinition("PIGGY_BANK_BREAK2", 3, 90, 120,	 0.25f,0.015f,   86400), //24h

                    new PiggyDefinition("PIGGY_BANK_BREAK3", 1, 10, 200,    1.5f,0.2f,      14400),
                    new PiggyDefinition("PIGGY_BANK_BREAK3", 2, 200, 300,   0.5f,0.05f,     43200), //12h
                    new PiggyDefinition("PIGGY_BANK_BREAK3", 3, 300, 400,   0.3f,0.02f,     86400), //24h

                    new PiggyDefinition("PIGGY_BANK_BREAK4", 1, 30, 600,    2.5f, 0.3f,     14400),
                    new PiggyDefinition("PIGGY_BANK_BREAK4", 2, 600, 900,   0.7f,0.07f,     43200), //12h
                    new PiggyDefinition("PIGGY_BANK_BREAK4", 3, 900, 1200,  0.5f,0.03f,     86400), //24h
                };
            }
            // Returns the shared cached list.
            return _piggyDefinitionsList;
        }

        private static List<LevelProgressIntervalVo> _piggyLevelIntervalList;
        /// <summary>
        /// Another separate copy of the shop table's rows and amounts, with its own cache and the
        /// same NEW_ECONOMY handling; e.g. row 800 gives 350000 * 100 = 35,000,000 in the old
        /// economy.
        /// </summary>
        public static List<LevelProgressIntervalVo> GetPiggyLevelIntervals(bool forceRegen = false)
        {

            if (NEW_ECONOMY)
            {
                if (_piggyLevelIntervalList.IsNullOrDestroyed() || forceRegen)
                {
                    _piggyLevelIntervalList = new List<LevelProgressIntervalVo>
                    {
                        new LevelProgressIntervalVo(   0, 1l, 10000 * ECO_MULTIPLIER_TEST),//level 1
                        new LevelProgressIntervalVo(  40, 10l, 2500 * ECO_MULTIPLIER_TEST),//level 40
                        new LevelProgressIntervalVo( 100, 10, 5000 * ECO_MULTIPLIER_TEST),//level 100
                        new LevelProgressIntervalVo(150, 10, 10000 * ECO_MULTIPLIER_TEST),//level 150
                        new LevelProgressIntervalVo(200, 10, 10000 * ECO_MULTIPLIER_TEST),//level 200
                        new LevelProgressIntervalVo(300, 10, 25000 * ECO_MULTIPLIER_TEST),//level 300
                        new LevelProgressIntervalVo(500, 25, 100000 * ECO_MULTIPLIER_TEST),//level 500
                        new LevelProgressIntervalVo(600, 25, 125000 * ECO_MULTIPLIER_TEST),//level 600
                        new LevelProgressIntervalVo(700, 25, 150000 * ECO_MULTIPLIER_TEST),//level 700
                        new LevelProgressIntervalVo(800, 50, 350000 * ECO_MULTIPLIER_TEST),//level 800
                        new LevelProgressIntervalVo(900, 50, 500000 * ECO_MULTIPLIER_TEST),//level 900
                        new LevelProgressIntervalVo(1000, 50, 500000 * ECO_MULTIPLIER_TEST),//level 1000
                    };
                }
            }
            else
            {
                if (_piggyLevelIntervalList.IsNullOrDestroyed() || forceRegen)
                {
                    _piggyLevelIntervalList = new List<LevelProgressIntervalVo>
                    {
                        new LevelProgressIntervalVo(   0, 1l, 10000 * ECO_MULTIPLIER),//level 1
                        new LevelProgressIntervalVo(  40, 10l, 2500 * ECO_MULTIPLIER),//level 40
                        new LevelProgressIntervalVo( 100, 10, 5000 * ECO_MULTIPLIER),//level 100
                        new LevelProgressIntervalVo(150, 10, 10000 * ECO_MULTIPLIER),//level 150
                        new LevelProgressIntervalVo(200, 10, 10000 * ECO_MULTIPLIER),//level 200
                        new LevelProgressIntervalVo(300, 10, 25000 * ECO_MULTIPLIER),//level 300
                        new LevelProgressIntervalVo(500, 25, 100000 * ECO_MULTIPLIER),//level 500
                        new LevelProgressIntervalVo(600, 25, 125000 * ECO_MULTIPLIER),//level 600
                        new LevelProgressIntervalVo(700, 25, 150000 * ECO_MULTIPLIER),//level 700
                        new LevelProgressIntervalVo(800, 50, 350000 * ECO_MULTIPLIER),//level 800
                        new LevelProgressIntervalVo(900, 50, 500000 * ECO_MULTIPLIER),//level 900
                        new LevelProgressIntervalVo(1000, 50, 500000 * ECO_MULTIPLIER),//level 1000
                    };
                }
            }
            return _piggyLevelIntervalList;
        }


        /// <summary>
        /// Unlike the other caches this field is public, so outside code can read or replace it
        /// directly; a replacement stays in effect until IsNullOrDestroyed fires or a forceRegen
        /// call rebuilds it.
        /// </summary>
        public static List<LevelExpDefinition> _levelExperienceNeededOverride;
        /// <summary>
        /// Returns per-level experience amounts for levels 1 to 11 only, scaled by the economy
        /// multiplier when built; levels above 11 have no entry. Amounts rise with level, e.g.
        /// level 5 gets 1500 * 100 = 150,000 in the old economy and 1,500,000 with NEW_ECONOMY.
        /// </summary>
        public static List<LevelExpDefinition> GetLevelExperienceOverrideList(bool forceRegen = false)
        {
            if (NEW_ECONOMY)
            {
                if (_levelExperienceNeededOverride.IsNullOrDestroyed() || forceRegen)
                {
                    // Eleven rows, one per level from 1 to 11, rising from 250 to 12000 before
                    // scaling.
                    _levelExperienceNeededOverride = new List<LevelExpDefinition>
                    {
                        new LevelExpDefinition(1, 250 * ECO_MULTIPLIER_TEST),
                        new LevelExpDefinition(2, 500 * ECO_MULTIPLIER_TEST),
                        new LevelExpDefinition(3, 600 * ECO_MULTIPLIER_TEST),
                        new LevelExpDefinition(4, 1000 * ECO_MULTIPLIER_TEST),
                        new LevelExpDefinition(5, 1500 * ECO_MULTIPLIER_TEST),
                        new LevelExpDefinition(6, 2000 * ECO_MULTIPLIER_TEST),
                        new LevelExpDefinition(7, 2500 * ECO_MULTIPLIER_TEST),
                        new LevelExpDefinition(8, 3000 * ECO_MULTIPLIER_TEST),
                        new LevelExpDefinition(9, 5000 * ECO_MULTIPLIER_TEST),
                        new LevelExpDefinition(10, 8000 * ECO_MULTIPLIER_TEST),
                        new LevelExpDefinition(11, 12000 * ECO_MULTIPLIER_TEST),
                    };
                }
            }
            else
            {
                if (_levelExperienceNeededOverride.IsNullOrDestroyed() || forceRegen)
                {
                    _levelExperienceNeededOverride = new List<LevelExpDefinition>
                    {
                        new LevelExpDefinition(1, 250 * ECO_MULTIPLIER),
                        new LevelExpDefinition(2, 500 * ECO_MULTIPLIER),
                        new LevelExpDefinition(3, 600 * ECO_MULTIPLIER),
                        new LevelExpDefinition(4, 1000 * ECO_MULTIPLIER),
                        new LevelExpDefinition(5, 1500 * ECO_MULTIPLIER),
                        new LevelExpDefinition(6, 2000 * ECO_MULTIPLIER),
                        new LevelExpDefinition(7, 2500 * ECO_MULTIPLIER),
                        new LevelExpDefinition(8, 3000 * ECO_MULTIPLIER),
                        new LevelExpDefinition(9, 5000 * ECO_MULTIPLIER),
                        new LevelExpDefinition(10, 8000 * ECO_MULTIPLIER),
                        new LevelExpDefinition(11, 12000 * ECO_MULTIPLIER),
                    };
                }
            }
            // Returns the same object exposed through the public _levelExperienceNeededOverride
            // field.
            return _levelExperienceNeededOverride;
        }

    }
}
