/*
 * Keeps one lazily created shared instance holding session currency figures and the last active
 * slot id, whose initial value matches SlotsFactory.SlotDefDefault.
 */
using UnityEngine;

using Assets.Main.src.app.model.user;

namespace Assets.Main.src.app.model
{
    public class SessionInfoModel
         {
             private static SessionInfoModel m_Instance;
             public static SessionInfoModel Instance
             {
                 get
                 {
                     if (m_Instance == null)
                         m_Instance = new SessionInfoModel();
                     return m_Instance;
                 }
             }

            

            public long _CurrencyOnStart;

            public long _CurrencySessionMax;

            public string LastActiveSlot = "default";
            


            public long GetCurrencySpentOnSession()
            {
                return 0;
            }

            /// <summary>
            /// Only raises the running maximum: from 500, a balance of 300 leaves it at 500, while
            /// 800 sets it to 800.
            /// </summary>
            public void SetCurrencyBalance(int currencyBalance)
            {
                if (currencyBalance > _CurrencySessionMax)
                {
                    _CurrencySessionMax = currencyBalance; 

                }
            }
        }
}
