/*
 * Serializable record pairing a slot id with its spin count.
 */
using UnityEngine;

using Assets.Main.src.app.model.user;
using System;
namespace Assets.Main.src.app.model
{
    [Serializable]
   public class SlotsStatsVO
   {
      public string SlotId;
       public long Spins;

 
   }
}
