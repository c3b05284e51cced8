/*
 * Holds the timing and chance condition: the earliest session number, the per-session impression
 * cap, the cooldown timers and the chance to show.
 */
using Assets.Main.src.app.screens.specialOffer.condition;

namespace Assets.Main.src.app.specialOffer
{
    public class ConditionBasic : Condition
    {
        public int _SessionMaxImpresion;
        public int _SessionEnabled;
        public float _SessionTimeSaveZone;
        public int _SessionTimeGroupId;
        public float _TimeSaveZone;
        public float _TimeGroupId;
        /// <summary>
        /// The chance to show is compared with UnityEngine.Random.value, which lies in [0, 1], so
        /// the default of 1 always passes.
        /// </summary>
        public float _SanceToShow;

        public ConditionBasic(int sessionMaxImpresion = int.MaxValue, int sessionEnabled = 1,
            float sessionTimeSaveZone = 0, int sessionTimeGroupId = 0,
            float timeSaveZone = 0, int timeGroupId = 0,
            float sanceToShow = 1)
        {
            _SessionMaxImpresion = sessionMaxImpresion;
            _SessionEnabled = sessionEnabled;
            _SessionTimeSaveZone = sessionTimeSaveZone;
            _SessionTimeGroupId = sessionTimeGroupId;
            _TimeSaveZone = timeSaveZone;
            _TimeGroupId = timeGroupId;
            _SanceToShow = sanceToShow;
        }
    }
}
