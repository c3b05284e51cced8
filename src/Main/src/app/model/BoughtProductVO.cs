/*
 * Obsolete serializable record of a bought product: id, base price, time and session, each stored
 * as given. It remains as the element type of GameStateVO.ProductOwnedIdListAdvanced.
 */
using System;

namespace Assets.Main.src.app.model
{
    [Serializable]
    [Obsolete("BoughtProductVO NEPOUZIVAT!! sluzi iba na prechod zo starej verzie 3.9 a mladsej")]
    public class BoughtProductVO
    {
        public string _ProductId;
        public double _BasePrice;
        public DateTime _DateTime;
        public int _Session;

        public BoughtProductVO(string ProductId, double BasePrice, DateTime DateTime, int Session)
        {
            _ProductId = ProductId;
            _BasePrice = BasePrice;
            _DateTime = DateTime;
            _Session = Session;
        }
    }
}
