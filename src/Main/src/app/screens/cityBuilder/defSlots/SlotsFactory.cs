/*
 * Builds and serves the list of slot game definitions. Init must run first: it refills a static
 * list with the same ten slots from one of two tables, chosen by whether the player's test group
 * is 6. It then reports the group to analytics and sorts by _Ordering. The tables differ only in
 * required levels: after the three level-1 slots, each group 6 level is double that of the other
 * table. GetDefinitions hands out a copy of the list, and GetUnlockedSlotsByLevel filters that
 * copy to the slots whose required level equals the given level.
 */
using UnityEngine;

using System.Linq;
using Assets.Main.src.app.model.user;
using System.Collections.Generic;
using Assets.Main.src.app.model;
using UnityEngine.UI;
using Assets.Main.src.app.components;

namespace Assets.Main.src.app.screens.cityBuilder.defSlots
{
    public static class SlotsFactory
    {
        /// <summary>
        /// Same text as the initial LastActiveSlot in SessionInfoModel; it is not the id of any
        /// slot built in Init.
        /// </summary>
        public const string SlotDefDefault = "default";
        public const string SlotDefMultiplay = "SlotDefMultiplay";
        public const string SlotDefBooks = "SlotDefBooks";
        public const string SlotDefSizzling = "SlotDefSizzling";
        public const string SlotDefChipRunner = "SlotDefChipRunner";
        public const string SlotDefLucky = "SlotDefLucky";
        public const string SlotDefJokerPlus2 = "SlotDefJokerPlus2";
        public const string SlotDefJokerStrong = "SlotDefJokerStrong";
        public const string SlotDefTigers = "SlotDefTigers";
        public const string SlotDefHunters = "SlotDefHunters";
        public const string SlotDefMegaJoker = "SlotDefMegaJoker";

        /// <summary>
        /// Prefix of every icon path below, so the HOT SEVEN icon resolves to
        /// Atlas/slotGamesIcon/HotSeven.
        /// </summary>
        private const string URL_ICONS = "Atlas/slotGamesIcon/";

        private const string DESCRIPTION_SLOT = "Slot";

        /// <summary>
        /// Empty until Init runs, so GetDefinitions before Init returns an empty list.
        /// </summary>
        private static List<SlotsDefinition> DefinitionsList = new List<SlotsDefinition>();

        public static void Init()
        {
            // A fresh list on each call, so calling Init again replaces the slots instead of
            // adding duplicates.
            DefinitionsList=new List<SlotsDefinition>();

            // On the first session the profile is saved before the tables are built.
            if (UserModel.Instance.UserProfileVo.SessionCounter == 1)
            {
                UserModel.Instance.UserProfileVo.Save();
            }

            // Group 6 gets the slower unlock table; any other group value, including 0, takes the
            // else branch.
            if (UserModel.Instance.UserProfileVo.TestGroup == 6)
            {
                      // Each row gives id, level prefab, paytable prefab, price 0, locked icon,
                      // unlocked icon, title, description, required level, type and ordering.
                      DefinitionsList.Add(new SlotsDefinition(SlotsFactory.SlotDefSizzling, "Levels/Sizzling", "Paytables/PayTableSizzling", 0, URL_ICONS + "HotSeven", URL_ICONS + "HotSeven", "HOT SEVEN", DESCRIPTION_SLOT, 1, SlotsDefinition.TYPE_BIG, 0));
                      DefinitionsList.Add(new SlotsDefinition(SlotsFactory.SlotDefBooks, "Levels/Books", "Paytables/PayTableBooks", 0, URL_ICONS + "MysticBookIcon", URL_ICONS + "MysticBookIcon", "MYSTIC BOOK", DESCRIPTION_SLOT, 1, SlotsDefinition.TYPE_BIG, 0));
                      DefinitionsList.Add(new SlotsDefinition(SlotsFactory.SlotDefChipRunner, "Levels/ChipRunner", "Paytables/PayTableChipRunner", 0, URL_ICONS + "SuperChipIcon", URL_ICONS + "SuperChipIcon", "SUPER CHIP", DESCRIPTION_SLOT, 1, SlotsDefinition.TYPE_BIG, 0));

                      // From here the required level rises by 12 per slot: 12, 24, 36, up to 84
                      // for JOKER 77.
                      DefinitionsList.Add(new SlotsDefinition(SlotsFactory.SlotDefMultiplay, "Levels/Multiplay81", "Paytables/PayTableMultiplay81", 0, URL_ICONS + "MultiJokerIcon", URL_ICONS + "MultiJokerIcon", "MULTI JOKER", DESCRIPTION_SLOT, 12, SlotsDefinition.TYPE_BIG, 0));
                      DefinitionsList.Add(new SlotsDefinition(SlotsFactory.SlotDefLucky, "Levels/Lucky", "Paytables/PayTableLuckyLuck", 0, URL_ICONS + "UnicornIcon", URL_ICONS + "UnicornIcon", "UNICORN", DESCRIPTION_SLOT, 24, SlotsDefinition.TYPE_BIG, 0));
                      DefinitionsList.Add(new SlotsDefinition(SlotsFactory.SlotDefJokerPlus2, "Levels/JokerPlus2", "Paytables/PayTableJokerPlus2", 0, URL_ICONS + "WildJoker27Icon", URL_ICONS + "WildJoker27Icon", "WILD JOKER 27", DESCRIPTION_SLOT, 36, SlotsDefinition.TYPE_BIG, 0));
                      DefinitionsList.Add(new SlotsDefinition(SlotsFactory.SlotDefJokerStrong, "Levels/JokerStrong", "Paytables/PayTableJokerStrong", 0, URL_ICONS + "StrongFruitIcon", URL_ICONS + "StrongFruitIcon", "STRONG FRUIT", DESCRIPTION_SLOT, 48, SlotsDefinition.TYPE_BIG, 0));
                      // RUNNING TIGER is the only slot whose unlocked icon path differs from its
                      // locked one.
                      DefinitionsList.Add(new SlotsDefinition(SlotsFactory.SlotDefTigers, "Levels/Tigers", "Paytables/PayTableTigers", 0, URL_ICONS + "TigerIcon", URL_ICONS + "TigerIcon2", "RUNNING TIGER", DESCRIPTION_SLOT, 60, SlotsDefinition.TYPE_BIG, 0));
                      DefinitionsList.Add(new SlotsDefinition(SlotsFactory.SlotDefHunters, "Levels/Hunters", "Paytables/PayTableHunters", 0, URL_ICONS + "BadHunterIcon", URL_ICONS + "BadHunterIcon", "CRAZY HUNTER", DESCRIPTION_SLOT, 72, SlotsDefinition.TYPE_BIG, 0));
                      DefinitionsList.Add(new SlotsDefinition(SlotsFactory.SlotDefMegaJoker, "Levels/MegaJoker", "Paytables/PayTableMegaJoker", 0, URL_ICONS + "MaxiJokerIcon", URL_ICONS + "MaxiJokerIcon", "JOKER 77", DESCRIPTION_SLOT, 84, SlotsDefinition.TYPE_BIG, 0));

            }
            else
            {
                      // The same ten rows as above, with identical ids, paths and titles.
                      DefinitionsList.Add(new SlotsDefinition(SlotsFactory.SlotDefSizzling, "Levels/Sizzling", "Paytables/PayTableSizzling", 0, URL_ICONS + "HotSeven", URL_ICONS + "HotSeven", "HOT SEVEN", DESCRIPTION_SLOT, 1, SlotsDefinition.TYPE_BIG, 0));
                      DefinitionsList.Add(new SlotsDefinition(SlotsFactory.SlotDefBooks, "Levels/Books", "Paytables/PayTableBooks", 0, URL_ICONS + "MysticBookIcon", URL_ICONS + "MysticBookIcon", "MYSTIC BOOK", DESCRIPTION_SLOT, 1, SlotsDefinition.TYPE_BIG, 0));
                      DefinitionsList.Add(new SlotsDefinition(SlotsFactory.SlotDefChipRunner, "Levels/ChipRunner", "Paytables/PayTableChipRunner", 0, URL_ICONS + "SuperChipIcon", URL_ICONS + "SuperChipIcon", "SUPER CHIP", DESCRIPTION_SLOT, 1, SlotsDefinition.TYPE_BIG, 0));

                      // Levels here rise by 6 per slot, from 6 up to 42, half of each group 6
                      // value.
                      DefinitionsList.Add(new SlotsDefinition(SlotsFactory.SlotDefMultiplay, "Levels/Multiplay81", "Paytables/PayTableMultiplay81", 0, URL_ICONS + "MultiJokerIcon", URL_ICONS + "MultiJokerIcon", "MULTI JOKER", DESCRIPTION_SLOT, 6, SlotsDefinition.TYPE_BIG, 0));
                      DefinitionsList.Add(new SlotsDefinition(SlotsFactory.SlotDefLucky, "Levels/Lucky", "Paytables/PayTableLuckyLuck", 0, URL_ICONS + "UnicornIcon", URL_ICONS + "UnicornIcon", "UNICORN", DESCRIPTION_SLOT, 12, SlotsDefinition.TYPE_BIG, 0));
                      DefinitionsList.Add(new SlotsDefinition(SlotsFactory.SlotDefJokerPlus2, "Levels/JokerPlus2", "Paytables/PayTableJokerPlus2", 0, URL_ICONS + "WildJoker27Icon", URL_ICONS + "WildJoker27Icon", "WILD JOKER 27", DESCRIPTION_SLOT, 18, SlotsDefinition.TYPE_BIG, 0));
                      DefinitionsList.Add(new SlotsDefinition(SlotsFactory.SlotDefJokerStrong, "Levels/JokerStrong", "Paytables/PayTableJokerStrong", 0, URL_ICONS + "StrongFruitIcon", URL_ICONS + "StrongFruitIcon", "STRONG FRUIT", DESCRIPTION_SLOT, 24, SlotsDefinition.TYPE_BIG, 0));
                      DefinitionsList.Add(new SlotsDefinition(SlotsFactory.SlotDefTigers, "Levels/Tigers", "Paytables/PayTableTigers", 0, URL_ICONS + "TigerIcon", URL_ICONS + "TigerIcon2", "RUNNING TIGER", DESCRIPTION_SLOT, 30, SlotsDefinition.TYPE_BIG, 0));
                      DefinitionsList.Add(new SlotsDefinition(SlotsFactory.SlotDefHunters, "Levels/Hunters", "Paytables/PayTableHunters", 0, URL_ICONS + "BadHunterIcon", URL_ICONS + "BadHunterIcon", "CRAZY HUNTER", DESCRIPTION_SLOT, 36, SlotsDefinition.TYPE_BIG, 0));
                      DefinitionsList.Add(new SlotsDefinition(SlotsFactory.SlotDefMegaJoker, "Levels/MegaJoker", "Paytables/PayTableMegaJoker", 0, URL_ICONS + "MaxiJokerIcon", URL_ICONS + "MaxiJokerIcon", "JOKER 77", DESCRIPTION_SLOT, 42, SlotsDefinition.TYPE_BIG, 0));

            }

            // Reports "group 6" for the doubled-level branch and "group 0" otherwise.
            AnalyticsWrapper.TrackGroup(UserModel.Instance.UserProfileVo.TestGroup == 6 ? "group 6" : "group 0");

            // Every _Ordering is 0 and OrderBy is stable, so the insertion order above is kept.
            DefinitionsList=DefinitionsList.OrderBy(x => x._Ordering).ToList();
        }

        public static List<SlotsDefinition> GetDefinitions()
        {
            // Returns a new list, so callers can add or remove entries freely, but the
            // SlotsDefinition objects inside are shared with the registry.
            return DefinitionsList.ToList();
        }

        public static List<SlotsDefinition> GetUnlockedSlotsByLevel(int playerLevel)
        {
            List<SlotsDefinition> l = GetDefinitions();

            // Keeps only exact matches, not everything at or below the level: in the default
            // group, level 12 yields only UNICORN, level 1 yields the three starting slots, and
            // level 5 yields nothing.
            l.RemoveAll(x => x._LevelNeed != playerLevel);

            return l;

        }
    }
}
