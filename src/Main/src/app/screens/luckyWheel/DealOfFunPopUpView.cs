/*
 * Paid Deal of Fun variant of the lucky wheel popup. SetSettings fixes the order of segment ids,
 * turns on paid mode, offers the first current Deal of Fun product and logs a show event. Payouts
 * come from ProfileHelper by id. The light shown in Init is hidden when the spin completes.
 */
namespace Assets.Main.src.app.screens.luckyWheel
{
    using Assets.Main.src.app.components;
    using Assets.Main.src.app.definitions;
    using Assets.Main.src.app.model;
    using Assets.Main.src.app.payments;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    public class DealOfFunPopUpView : LuckyWheelPopUpView {
        public GameObject _LightOnStart;
        private List<GameProductVo> _actualProductList = new List<GameProductVo>();

        protected override void SetSettings() {
            this._WheelEngine._Ids = new List<int>() { 1, 7, 3, 9, 5, 2, 8, 6, 4, 10 };
            this.m_PaidMode = true;
            this.m_TypeOfWheel = DEAL_OF_FUN;

            _actualProductList = ProfileHelper.GetActualDealOfFunProducts();

            // Needs at least one product; an empty list throws here.
            m_GameProductId = this._actualProductList[0].GameProductId;

            AnalyticsWrapper.TrackOfferConversion(this.GetType().Name, m_GameProductId, "show");
        }

        public override void Init(params object[] initParams) {
            this._LightOnStart.SetActive(true);
            base.Init(initParams);
        }

        protected override void SpinCompleted(int id) {
            this._LightOnStart.SetActive(false);
            base.SpinCompleted(id);
        }

        protected override long GetCurrencyById(int id) {
            return ProfileHelper.GetIncomeCreditsDealOfFunById(id);
        }

        protected override List<WheelDefinition> SortedIdsByMultyplicator() {
            // Definitions ordered from the highest _BaseCreditsMultiplicator down.
            return new List<WheelDefinition>(AllDefinitions.GetWheelDealOfFunDefinitionList(false).OrderByDescending(x => x._BaseCreditsMultiplicator));
        }
    }
}
