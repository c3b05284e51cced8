/*
 * Best-deal condition. _ClearImpresion is the impression count at which ClearDealOfFun resets the
 * offer's counters.
 */
using Assets.Main.src.app.screens.specialOffer.condition;

namespace Assets.Main.src.app.specialOffer
{
    class ConditionBestDeal : Condition
    {
        public int _ClearImpresion;

        public ConditionBestDeal(int clearImpresion = 3)
        {
            _ClearImpresion = clearImpresion;
        }
    }
}
