/*
 * Lucky wheel that adds a fire glow to the WheelEngine spin and picks its result by weighted
 * chance. Spin sets the glow's target alpha to 1 and SpinCompleted sets it back to 0. Update eases
 * all four fire materials toward that target every frame. GetRandomId builds the weighted list
 * from wheel definitions selected by the player's collected spin count.
 */
namespace Assets.Main.src.app.screens.kolesoStastia
{
    using Assets.External_Assets.Utils;
    using Assets.Main.src.app.definitions;
    using Assets.Main.src.app.model;
    using Assets.Main.src.app.model.user;

    using System.Collections.Generic;

    using DG.Tweening;

    using UnityEngine;

    public class LuckyWheel : WheelEngine {

        public DynamicMaterial _Fire1;
        public DynamicMaterial _Fire2;
        public DynamicMaterial _Fire3;
        public DynamicMaterial _Fire4;

        private float m_GoalAlpha;
        private float m_CurrentAlpha;

        public GameObject WheelContainer;

        private void Start() {
            this.m_GoalAlpha = this.m_CurrentAlpha = 0;

            this._Fire1.SetAlpha(this.m_GoalAlpha);
            this._Fire2.SetAlpha(this.m_GoalAlpha);
            this._Fire3.SetAlpha(this.m_GoalAlpha);
            this._Fire4.SetAlpha(this.m_GoalAlpha);
        }

        public void OpenAnimation() {
            this.WheelContainer.transform.localScale = Vector3.zero;
            this.WheelContainer.transform.localRotation = new Quaternion(0, 0, 0, 0);

            // From() makes the wheel start at -1000 degrees on Z and spin back to its current
            // rotation, while the scale tween grows it from zero. Both tweens start after about
            // half a second.
            this.WheelContainer.transform.DORotate(new Vector3(0, 0, -1000), 1f, RotateMode.FastBeyond360).From().SetEase(Ease.OutSine).SetDelay(0.6f);
            this.WheelContainer.transform.DOScale(1f, 0.65f).SetEase(Ease.OutSine).SetDelay(0.5f).OnComplete(this.FadeInCompletedWheelHot);
        }

        private void FadeInCompletedWheelHot() {

        }

        public override void Spin() {
            SoundManager.PlaySFX(this.gameObject, SoundModel.Instance.HotWheelSpin);

            this.m_GoalAlpha = 1;
            this.m_CurrentAlpha = 0;

            base.Spin();
        }

        private void Update() {
            // Moves one tenth of the remaining gap each frame. From 0 toward 1 the alpha goes 0.1,
            // 0.19, 0.271, approaching the goal without exactly reaching it.
            this.m_CurrentAlpha = this.m_CurrentAlpha + ((this.m_GoalAlpha - this.m_CurrentAlpha) / 10);

            this._Fire1.SetAlpha(this.m_CurrentAlpha);
            this._Fire2.SetAlpha(this.m_CurrentAlpha);
            this._Fire3.SetAlpha(this.m_CurrentAlpha);
            this._Fire4.SetAlpha(this.m_CurrentAlpha);
        }

        protected override int GetRandomId() {
            List<WheelDefinition> list = AllDefinitions.GetLuckyWheelDefinitionList(UserModel.Instance.UserProfileVo.SpinCollected);

            List<ProbabilityItem<int>> probabilityItems = new List<ProbabilityItem<int>>();

            for (int i = 0; i < list.Count; i++) {
                var sel = list[i];

                // Pairs each definition's _Probability with its _Id; the id of the entry
                // Randomizer picks becomes the spin result.
                probabilityItems.Add(new ProbabilityItem<int>() { Probability = sel._Probability, Value = sel._Id });
            }

            int id = Randomizer.RandomWithProbability(probabilityItems.ToArray()).Value;

            return id;
        }

        protected override void SpinCompleted() {
            base.SpinCompleted();
            this.m_GoalAlpha = 0;
        }
    }
}
