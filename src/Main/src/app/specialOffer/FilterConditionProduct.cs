/*
 * Filters by game product ids, taking either an array or a single id wrapped into a one-element
 * array.
 */
using Input = UnityEngine.Input;
using Screen = UnityEngine.Screen;
namespace Assets.Main.src.app.specialOffer
{
	public class FilterConditionProduct : FilterCondition
	{
		public string[] _GameProductIds;
		/// <summary>
		/// The array reference is stored as passed, so later changes the caller makes to it show
		/// through here.
		/// </summary>
		public FilterConditionProduct(string[] gameProductIds, bool inclusive = true) : base(inclusive)
		{

			_GameProductIds = gameProductIds;
		}

		/// <summary>
		/// A single id "p" becomes ["p"], so code reading _GameProductIds handles both constructors
		/// the same way.
		/// </summary>
		public FilterConditionProduct(string gameProductIds, bool inclusive = true) : base(inclusive)
		{
			_GameProductIds = new string[1];
			_GameProductIds[0] = gameProductIds;
		}
	}
}
