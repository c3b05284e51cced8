/*
 * Spins a ten-segment wheel to a randomly drawn id and reports that id once the rotation ends.
 * Awake fixes the id order and segment angle. Spin draws an id through GetRandomId and converts it
 * back to its position. It then runs a two-step rotation tween whose final angle and duration
 * follow from that position. SpinCompleted plays the stop sound, clears _isSpining and dispatches
 * the id through _SIGNAL_COMPLETED.
 */
using System.Collections.Generic;
using Assets.External_Assets.Utils;
using Assets.External_Assets.Utils.time;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.app.model.user;
using Assets.Main.src.app.screens.luckyWheel;
using DG.Tweening;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Main.src.app.screens.kolesoStastia {
    public class WheelEngine : MonoBehaviour {
        
        /// <summary>
        /// Dispatched from SpinCompleted with the winning id, not its index.
        /// </summary>
        public Signal<int> _SIGNAL_COMPLETED = new Signal<int>();
        
        public GameObject BodyWheel;
        
        /// <summary>
        /// True from the start of Spin until SpinCompleted, so callers can refuse clicks or closing
        /// mid-spin.
        /// </summary>
        [HideInInspector]
        public bool _isSpining;
        
        /// <summary>
        /// Seconds of spin per degree of final rotation.
        /// </summary>
        protected float m_RotationTimeCoef = 0.0025f;
        protected int   m_timesRotation    = 6;
        protected int     m_AngleOfPart     = 30;

        public List<int> _Ids;
        
        private int m_SelectedIdByIndex;
        
        protected virtual void Awake() {
            _Ids = new List<int>() {1, 5, 8, 3, 6, 9, 2, 7, 4, 10};
            // Integer division: ten ids give 36 degrees per segment, replacing the field's initial
            // 30.
            m_AngleOfPart = 360 / _Ids.Count;
        }
        
        public virtual void Spin() {
            _isSpining = true;
            // GetRandomId returns an id, so IndexOf maps it back to its position on the wheel; the
            // ids are distinct, so that position is unique.
            m_SelectedIdByIndex = _Ids.IndexOf(GetRandomId());
            // Target angle is the segment offset plus six full turns; for index 3 it is 3*36 +
            // 10*6*36 = 2268 degrees, and spinTime below is 2268*0.0025 = 5.67 s.
            float spineAngle = (m_SelectedIdByIndex * m_AngleOfPart) + _Ids.Count * m_timesRotation * m_AngleOfPart ;
            float spinTime = spineAngle * m_RotationTimeCoef;

            Sequence spinSequence = DOTween.Sequence();
            // First step nudges the wheel by half a segment, 18 degrees, added to its local axis
            // over 0.7 s.
            spinSequence.Append( BodyWheel.transform.DORotate(new Vector3(0,0,BodyWheel.transform.rotation.z + m_AngleOfPart*0.5f), .7f, RotateMode.LocalAxisAdd));
            // FastBeyond360 keeps the full turns instead of taking the shortest path; the rotation
            // ends at -spineAngle with a decelerating ease and then calls SpinCompleted.
            spinSequence.Append(BodyWheel.transform.DORotate(new Vector3(0, 0, -spineAngle), spinTime, RotateMode.FastBeyond360).SetEase(Ease.OutCubic).OnComplete(SpinCompleted));
            
        }

       

        /// <summary>
        /// Returns the id of a segment. The ten weights are equal, so every segment is equally
        /// likely.
        /// </summary>
        protected virtual int GetRandomId() {

            ProbabilityItem<int> probabilityItem = Randomizer.RandomWithProbability<int>(
                new ProbabilityItem<int>() {Probability = 0.1f, Value = 0},
                new ProbabilityItem<int>() {Probability = 0.1f, Value = 1},
                new ProbabilityItem<int>() {Probability = 0.1f, Value = 2},
                new ProbabilityItem<int>() {Probability = 0.1f, Value = 3},
                new ProbabilityItem<int>() {Probability = 0.1f, Value = 4},
                new ProbabilityItem<int>() {Probability = 0.1f, Value = 5},
                new ProbabilityItem<int>() {Probability = 0.1f, Value = 6},
                new ProbabilityItem<int>() {Probability = 0.1f, Value = 7},
                new ProbabilityItem<int>() {Probability = 0.1f, Value = 8},
                new ProbabilityItem<int>() {Probability = 0.1f, Value = 9}
            );
            // The drawn value is a position in _Ids, so the result is the id stored there.
            return _Ids[probabilityItem.Value];

        }
        
        /// <summary>
        /// The flag is cleared before dispatch, so listeners already see the wheel as stopped.
        /// </summary>
        protected virtual void SpinCompleted() {
            SoundManager.StopSFXObject(gameObject);
            SoundManager.PlaySFX(gameObject, SoundModel.Instance.LuckyWheelSpinStop);
            _isSpining = false;
            _SIGNAL_COMPLETED.Dispatch(_Ids[m_SelectedIdByIndex]);
        }
    }
}
