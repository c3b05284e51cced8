/*
 * Declares a marker condition with no fields or behaviour beyond its Condition base type.
 */
using Assets.Main.src.app.screens.specialOffer.condition;
using UnityEngine;
namespace Assets.Main.src.app.specialOffer
{
	internal class ConditionPiggyFull : Condition
	{
	}
}
