/*
 * Filters by category ids, taking either an array or a single id that it wraps in a one-element
 * array.
 */
using UnityEngine;
namespace Assets.Main.src.app.specialOffer
{
	public class FilterConditionCategory : FilterCondition
	{

		public string[] _CategoriesIds;

		/// <summary>
		/// The array reference is stored as passed, so later changes the caller makes to it show
		/// through here.
		/// </summary>
		public FilterConditionCategory(string[] categoriesIds, bool inclusive = true) : base(inclusive)
		{
			_CategoriesIds = categoriesIds;
		}

		/// <summary>
		/// A single id "x" becomes the array ["x"]; a null id yields an array holding one null
		/// entry.
		/// </summary>
		public FilterConditionCategory(string categoriesIds, bool inclusive = true) : base(inclusive)
		{
			_CategoriesIds = new string[1];
			_CategoriesIds[0] = categoriesIds;
		}
	}
}
