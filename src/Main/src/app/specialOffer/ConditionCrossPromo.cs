/*
 * A condition with no data; its check asks CrossPromo whether it can show.
 */
using Assets.Main.src.app.screens.specialOffer.condition;

namespace Assets.Main.src.app.specialOffer
{
    class ConditionCrossPromo : Condition
    {
        public ConditionCrossPromo()
        {

        }
    }
}
