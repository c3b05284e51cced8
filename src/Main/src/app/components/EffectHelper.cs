/*
 * Plays coin and particle effects under this object, reached through the static Instance set in
 * Awake. AddSoftCurrencyAnimated credits the full amount to the profile at once, then flies pooled
 * coins, more for larger amounts, toward a target. Each landing coin adds its share to the top
 * bar's displayed balance. The older variant flies eight coins and credits the profile only from a
 * timed callback on the last coin. Each particle method loads a prefab through LoadResourcesCache
 * and places it only if loading returned an object.
 */
using Assets.External_Assets.Utils;
using Assets.External_Assets.Utils.pool.gameObject;
using Assets.External_Assets.Utils.time;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screens.components;
using Assets.Main.src.app.utils.graphics;
using DG.Tweening;
using UnityEngine;

namespace Assets.Main.src.app.components
{
    public class EffectHelper : MonoBehaviour
    {
        public static EffectHelper Instance;

        void Awake()
        {
            Instance = this;
        }

        public void ObsoloteAddSoftCurrencyAnimated(int currencyValue, Vector3 startPosition, Vector3 endPosition)
        {
            SoundManager.PlaySFX(SoundModel.Instance.CoinsPick);

            int count = 8;
            for (int i = 1; i <= count; i++)
            {
                PoolableItemGO item = ObjectFactoryGO._getNewObject("Prefabs/CoinPoolableOld");
                GameObject obj = item.gameObject;
                obj.SetActive(true);
                obj.transform.localPosition = startPosition;
                obj.transform.localScale = Vector3.zero;
                obj.transform.SetParent(this.transform); //default

                Sequence s = DOTween.Sequence();
                s.Insert(0f, obj.GetComponent<SpriteRenderer>().DOFade(1f, 0.1f));
                s.Insert(0f, obj.transform.DOScale(new Vector3(1f, 1f, 1f), 0.6f));
                s.Insert(0f, obj.transform.DOJump(new Vector3(obj.transform.localPosition.x + Random.Range(-50, 50), obj.transform.localPosition.y + Random.Range(-50, 10), 0f), 50f, 1, 0.6f));
                // Coin i moves from 0.6 s for 0.4 + 0.1·i s, then fades out, so coin 8 lands at
                // 1.8 s.
                s.Insert(0.6f, obj.transform.DOMove(endPosition, 0.4f + (i * 0.1f)));
                s.Insert(1f + (i * 0.1f), obj.GetComponent<SpriteRenderer>().DOFade(0f, 0.1f));

                if (i == count)
                {
                    // The credit fires at 1.2 s on the last coin's sequence, before that coin has
                    // landed.
                    s.InsertCallback(1.2f, () =>
                    {
                        ProfileHelper.AddSoftCurrency(currencyValue, "DEFAULT", false);
                    });
                }

                s.OnComplete(item._destroy);
            }
        }

        public void AddSoftCurrencyAnimated(long currencyValue, Vector3 startPosition, Vector3 endPosition, string currencyDispatcher = "DEFAULT", float initScale = 1f)
        {
            SoundManager.PlaySFX(SoundModel.Instance.CoinsPick);
            long maxBet = ProfileHelper.GetMaxBetByPlayerLevel(ProfileHelper.GetPlayerLevel(), "SlotDefMultiplay");
            if (maxBet <= 5000)
            {
                maxBet = 5000;
            }
            long minBet = ProfileHelper.GetMinBetByPlayerLevel(ProfileHelper.GetPlayerLevel(), "SlotDefMultiplay");

            // The coin count grows with the log of the amount measured in min bets, using base 45
            // × maxBet / minBet; the result is clamped to 0..1 and then mapped to 1..26 coins.
            // Example: min bet 100 and max bet 5000 give base 2250, so 100 coins gives 1 coin and
            // 225000 gives 26. Amounts under one min bet, 0 included, clamp to 1 coin.
            float coef = Mathf.Pow(45f * maxBet / minBet, 1f);
            float countCoins = currencyValue / (float)minBet;

            float coinRatio = Mathf.Log(countCoins, coef);

            coinRatio = Mathf.Max(coinRatio, 0);
            coinRatio = Mathf.Min(coinRatio, 1);

            long count = 1 + (long)(coinRatio * 25);
            // Integer share per coin; the last coin also carries the remainder, so the shares add
            // up to currencyValue. Example: 1000 over 3 coins gives 333, 333 and 334.
            long amount = currencyValue / count;

            // The profile is credited in full here, before any coin moves; the coins only update
            // the top bar's displayed value.
            ProfileHelper.AddSoftCurrency(currencyValue, currencyDispatcher, true);
            for (int i = 1; i <= count; i++)
            {
                long cur;
                if (i == count)
                {
                    cur = amount + (currencyValue - (amount * count));
                }
                else
                {
                    cur = amount;
                }

                // Each coin starts after a random delay of 0 to 0.5 s. cur is declared inside the
                // loop, so every callback keeps its own share.
                CallBackManager.Instance.AddCallBack(Random.value * 0.5f, () =>
                {
                    PoolableItemGO item = ObjectFactoryGO._getNewObject("Prefabs/CoinPoolable");
                    item.gameObject.transform.SetParent(this.transform, false); //default
                    item.GetComponent<MoveFromCircle>().Init(startPosition, endPosition, initScale);

                    item.GetComponent<MoveFromCircle>().SIGNAL_COMPLETED.AddOnce(() =>
                    {
                        ListaTopScript.Instace.AddSoftVirutalCurrency(cur);
                    });
                });
            }
        }

        public void ShowParticlesSpecialOfferActivated(Vector3 position)
        {
            GameObject obj = LoadResourcesCache.Instance.LoadAndInit<GameObject>("Prefabs/ParticleSpecialOfferActivated");
            if (obj)
            {
                obj.transform.SetParent(this.transform, false);
                obj.transform.position = position;
            }
        }

        public void ShowParticlesCoinsFall()
        {
            GameObject obj = LoadResourcesCache.Instance.LoadAndInit<GameObject>("Prefabs/ParticleCoinsFall");
            if (obj)
            {
                obj.transform.position = new Vector3(0, 500f, -20f);
                obj.transform.SetParent(this.transform, false);
            }
        }

        /// <summary>
        /// Plays at four times normal speed and, unlike the other particle methods, is not
        /// reparented.
        /// </summary>
        public void ShowParticlesStarsSmall(Vector3 position)
        {
            GameObject obj = LoadResourcesCache.Instance.LoadAndInit<GameObject>("Prefabs/ParticleStarsSmall");
            if (obj)
            {
                obj.GetComponent<ParticleSystem>().playbackSpeed = 4;
                obj.transform.position = position;
            }
        }
    }
}
