/*
 * Plain data holder for one slot game: its id, level and paytable prefab paths, price, locked and
 * unlocked icon paths, title, description, required level, type and sort order.
 */
using UnityEngine;

using Assets.Main.src.app.model.user;
using System;
using Assets.Main.src.app.model;
using UnityEngine.UI;
using Assets.Main.src.app.components;


namespace Assets.Main.src.app.screens.cityBuilder.defSlots
{
    public class SlotsDefinition
    {
        public string _SlotId;
        public string _LevelPrefabId;
        public string _PayTablePrefabId;
        public int _Price;
        public string _SpriteIconURL;
        public string _SpriteUnlockedIconUrl;
        public string _Tittle;
        public string _Description;
        public int _LevelNeed;
        public string _Type;
        public int _Ordering;

        /// <summary>
        /// Values for _Type; SlotsFactory assigns TYPE_BIG to every slot it builds.
        /// </summary>
        public static string TYPE_NORMAL = "NORMAL";
        public static string TYPE_BIG = "BIG";
        public static string TYPE_MEGA = "MEGA";


        /// <summary>
        /// Sets each field from the argument in the same position; nothing is checked, so nulls and
        /// negative numbers are stored as given.
        /// </summary>
        public SlotsDefinition(string slotId, string levelPrefabId, string payTablePrefabId, int price, string spriteIconUrl, string spriteUnlockedIconUrl, string tittle, string description, int levelNeed, string Type, int Ordering)
        {
            _SlotId = slotId;
            _LevelPrefabId = levelPrefabId;
            _PayTablePrefabId = payTablePrefabId;
            _Price = price;
            _SpriteIconURL = spriteIconUrl;
            _SpriteUnlockedIconUrl = spriteUnlockedIconUrl;
            _Tittle = tittle;
            _Description = description;
            _LevelNeed = levelNeed;
            _Type = Type;
            _Ordering = Ordering;
        }


    }
}
