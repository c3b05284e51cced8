/*
 * Holds a reference to a jackpot Text; its Update is empty, so the component changes nothing each
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Main.src.app.screens.cityBuilder.defSlots;
using Assets.External_Assets.Utils;
using Assets.Main.src.app.model;

namespace Assets.Main.src.app.screens.slotGamesScroller
{
    public class JackpotComponent : MonoBehaviour
    {

        public Text _JackPotText;
        void Update()
        {

        }

       
    }

}
