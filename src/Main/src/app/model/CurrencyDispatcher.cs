/*
 * Holds only public string constants, each equal to its own name and split by blank lines into
 * three groups; nothing here is computed or stored per instance.
 */
using UnityEngine;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model.user;

namespace Assets.Main.src.app.model
{
public class CurrencyDispatcher
{
     /// <summary>
     /// Changing a value changes the text every caller compares or sends.
     /// </summary>
     public const string DEFAULT = "DEFAULT";
    public const string UPDATE_VERSION = "UPDATE_VERSION";
    public const string AB_TEST_START = "AB_TEST_START";
    public const string CROSS_PROMO = "CROSS_PROMO";

    public const string BUY_BUILDING = "BUY_BUILDING";
    public const string UPGRADE_BUILDING = "UPGRADE_BUILDING";
    public const string SELL_CITY = "SELL_CITY";
    public const string SLOT_SPIN = "SLOT_SPIN";
    public const string SPECIAL_OFFER_MANAGER = "SPECIAL_OFFER_MANAGER";


    public const string CITY = "CITY";

    public const string SHOP_CREDITS = "SHOP_CREDITS";
}
}
