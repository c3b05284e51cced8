/*
 * Defines the integer ids of the tiger slot's reel symbols and turns an id into its name. Ids 1 to
 * 8 are the plain symbols, 9 is Wild, 10 is Bonus and 11 to 13 are three tiger symbols.
 * TigersValecItemScript switches on these same constants to choose sprites and effects.
 */
using Assets.External_Assets.Utils;
using Assets.Main.src.app.components;
using Assets.Main.src.app.screens.components;
using Assets.Main.src.game.components;
using Assets.Main.src.game.components.simulator;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.Events;
using Assets.External_Assets.Utils.time;
using Assets.Main.src.app.screens;
using Assets.External_Assets.Utils.log;

namespace Assets.Main.src.game.engines.tigers
{
    public static class TigersSymbols 
    {
        public const int Symbol1 = 1;
        public const int Symbol2 = 2;
        public const int Symbol3 = 3;
        public const int Symbol4 = 4;
        public const int Symbol5 = 5;
        public const int Symbol6 = 6;
        public const int Symbol7 = 7;
        public const int Symbol8 = 8;
        public const int Wild    = 9;
        public const int Bonus   = 10; 
        /// <summary>
        /// TigersValecItemScript gives these three tiger ids an extra background and its own
        /// scaling shine animation.
        /// </summary>
        public const int Tiger1  = 11; 
        public const int Tiger2  = 12; 
        public const int Tiger3  = 13; 

        /// <summary>
        /// Any id outside 1 to 13, such as 0 or 14, returns "invalid symbol" and does not throw.
        /// </summary>
        public static string GetSymbolString(int symbol) 
        {
            switch (symbol) 
            {
                case Symbol1:  return "Symbol1";
                case Symbol2:  return "Symbol2";
                case Symbol3:  return "Symbol3";
                case Symbol4:  return "Symbol4";
                case Symbol5:  return "Symbol5";
                case Symbol6:  return "Symbol6";
                case Symbol7:  return "Symbol7";
                case Symbol8:  return "Symbol8"; 
                case Wild:     return "Wild"; 
                case Bonus:    return "Bonus";
                case Tiger1:   return "Tiger1";
                case Tiger2:   return "Tiger2";
                case Tiger3:   return "Tiger3";
                default: return "invalid symbol";
            }
        }
    }
}
