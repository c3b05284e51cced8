/*
 * Stores a product-purchase condition: a bought count, a session-only flag, whether it acts as
 * prerequisite or limit, and an optional product filter.
 */
using Assets.Main.src.app.screens.specialOffer.condition;
using UnityEngine;

namespace Assets.Main.src.app.specialOffer
{
	internal class ConditionProduct : Condition
	{
		public int _Bought;

		public bool _OnlySession;

		public enum ConditionType
		{

			PREREQUISITE,
			LIMIT
		}

		public ConditionType _CondtionType;

		public FilterCondition _Filter;

		/// <summary>
		/// Defaults give a prerequisite of one purchase in the current session with no filter
		/// (null).
		/// </summary>
		public ConditionProduct(int bought = 1, bool onlySession = true, ConditionType condtionType = ConditionType.PREREQUISITE, FilterCondition Filter = null)
		{
			_Bought = bought;
			_OnlySession = onlySession;
			_CondtionType = condtionType;
			_Filter = Filter;
		}
	}
}
