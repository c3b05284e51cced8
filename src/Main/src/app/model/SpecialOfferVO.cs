/*
 * Serializable record of a special offer id and its impression count.
 */
using UnityEngine;

using Assets.Main.src.app.model.user;
using System;

namespace Assets.Main.src.app.model
{
    [Serializable]
   public class SpecialOfferVO
   {
       public string _SpecialOfferId;
       public int _Impresions;
   }
}
