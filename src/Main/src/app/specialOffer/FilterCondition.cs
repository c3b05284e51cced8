/*
 * Abstract base for product filters that stores only whether the filter includes or excludes its
 * matches.
 */
namespace Assets.Main.src.app.specialOffer
{
	public abstract class FilterCondition
	{

		public bool _Inclusive = false;


		/// <summary>
		/// This only constructor always overwrites the false initializer, so the effective default
		/// is true.
		/// </summary>
		public FilterCondition(bool inclusive = true)
		{
			_Inclusive = inclusive;
		}
	}
}
