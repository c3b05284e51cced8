/*
 * Stores a player level and a comparison operator for a condition; nothing here performs the
 * comparison.
 */
using Assets.Main.src.app.screens.specialOffer.condition;
using UnityEngine;

namespace Assets.Main.src.app.specialOffer
{
	internal class ConditionPlayer : Condition
	{

		/// <summary>
		/// Five operators: greater, less, equal, greater-or-equal, less-or-equal.
		/// </summary>
		public enum Compare
		{
			GREAT,
			LESS,
			EQUALS,
			GREAT_EQ,
			LESS_EQ
		}


		public int _Level;
		public Compare _Compare;

		public ConditionPlayer(int level, Compare compare)
		{
			_Level = level;
			_Compare = compare;
		}
	}
}
