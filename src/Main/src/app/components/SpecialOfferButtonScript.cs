/*
 * Slides the textInfo label along x through a looping list of stops, spending a set number of
 * seconds on each, driven by Update2 from the UpdateInEditor base. After the last stop it wraps to
 * the first and snaps the label to x=130, so it eases in again from the right.
 */
using UnityEngine;
using Assets.Main.src.app.specialOffer;
namespace Assets.Main.src.app.components
{
    public class SpecialOfferButtonScript :  UpdateInEditor
    {

        public GameObject textInfo;

        private Pair[] pairs;

        private int m_Index;

        private float m_Time;

        public bool _ResetAnimatioOnEnabled = false;

        private void Awake()
        {
            // Each Pair is a target x and the seconds spent heading to and holding it.
            pairs = new Pair[] {
                   new Pair(0,2) ,
                   new Pair(-122,2) ,
                   new Pair(-257,5) ,
                   new Pair(-387,3) };
            m_Index = 0;
            m_Time = pairs[m_Index]._TimeToPosition;
        }

        protected override void OnEnable()
        {
            // With the flag set, enabling restarts from the first stop; the null check covers a
            // call before Awake builds the list.
            if (_ResetAnimatioOnEnabled && pairs != null && pairs.Length > 0)
            {
                m_Index = 0;
                m_Time = pairs[m_Index]._TimeToPosition;
            }
            base.OnEnable();
        }

        protected override void Update2()
        {
            if (pairs == null || pairs.Length == 0)
            {
                return;
            }

            Pair p = pairs[m_Index];

            Vector3 p2 = textInfo.transform.localPosition;
            // Moves a fifth of the remaining distance per update, so motion eases out; from x=130
            // toward 0 the first step lands at 104.
            p2.x += (p._PositionX - p2.x) / 5f;
            textInfo.transform.localPosition = p2;

            m_Time -= GetDeltaTime();
            if (m_Time < 0)
            {
                m_Index++;
                if (m_Index >= pairs.Length)
                {
                    m_Index = 0;
                    textInfo.transform.localPosition = new Vector3(130, 0, 0);
                }
                m_Time = pairs[m_Index]._TimeToPosition;
            }
        }
    }

    /// <summary>
    /// One stop of the slide: target x and dwell time in seconds.
    /// </summary>
    class Pair
    {
        public float _PositionX;
        public float _TimeToPosition;
        public Pair(float positionX, float timeToPosition)
        {
            _PositionX = positionX;
            _TimeToPosition = timeToPosition;
        }
    }
}
