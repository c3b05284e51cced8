/*
 * Holds one special offer: its id, the screen it opens, a duration, a continue flag and its
 * conditions as a list of condition lists. The three constructors differ only in how the
 * conditions are passed in, and each stores them in the nested form.
 */
using System.Collections.Generic;
using Assets.Main.src.app.screens.specialOffer.condition;

namespace Assets.Main.src.app.specialOffer
{
    public class SpecialOfferDefinition
    {
        public string _SpecialOfferId;
        /// <summary>
        /// The single-list constructor wraps its list as the only inner list, and the
        /// single-condition constructor wraps its condition in a one-item inner list.
        /// </summary>
        public List<List<Condition>> _Condition;
        public string _ScreenId;

        /// <summary>
        /// Both default to 0 and false when they are not passed.
        /// </summary>
        public float _TimeDuration;
        public bool _ContinueAction;

        public SpecialOfferDefinition(string specialOfferId, List<List<Condition>> condition, string screenId, float timeDuration = 0, bool continueAction = false)
        {
            _SpecialOfferId = specialOfferId;
            _Condition = condition;
            _ScreenId = screenId;
            _TimeDuration = timeDuration;
            _ContinueAction = continueAction;
        }

        public SpecialOfferDefinition(string specialOfferId, List<Condition> condition, string screenId, float timeDuration = 0, bool continueAction = false)
        {
            _SpecialOfferId = specialOfferId;
            _Condition = new List<List<Condition>>{condition};
            _ScreenId = screenId;
            _TimeDuration = timeDuration;
            _ContinueAction = continueAction;
        }

        public SpecialOfferDefinition(string specialOfferId, Condition condition, string screenId, float timeDuration = 0, bool continueAction = false)
        {
            _SpecialOfferId = specialOfferId;
            _Condition = new List<List<Condition>>();
            _Condition.Add(new List<Condition>{condition});
            _ScreenId = screenId;
            _TimeDuration = timeDuration;
            _ContinueAction = continueAction;
        }
    }
}
