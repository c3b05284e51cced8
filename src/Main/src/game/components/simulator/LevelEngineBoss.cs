/*
 * Holds the test and simulation settings that level engines reach through the static Instance. It
 * can raise one of two flags for the length of a synchronous SpinButtonClick, and it can run an
 * offline payout simulation against BrainScript. It also records per-spin balance lines in an
 * in-memory log, which SaveLog writes to GameplayLog.txt. During an auto test, AddSpinLog counts
 * spins and, once _testTotalSpins is reached, stops auto spin and resets the test fields and the
 * time scale.
 */
using System;
using System.Collections.Generic;
using Assets.External_Assets.Utils.components;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.app.model.user;
using Assets.Main.src.app.screens.levelScreen;
using Assets.Main.src.game.common;
using Assets.Scripts.Core.EditorUtils.EditorAtributes;
using UnityEngine;

namespace Assets.Main.src.game.components.simulator
{
    public class LevelEngineBoss : MonoBehaviour, IInspectable
    {
        public static LevelEngineBoss Instance;

        [Header("Toto je Sefko vsetkych Enginov")] 
        public bool IS_AUTO_TEST_MODE;
        public bool IS_LOG_ENABLED;



        public int _testCurrentSpin;
        public int _testTotalSpins = 100;
        public float _testPercStavka = 1;

        private List<string> m_logs = new List<string>();

        /// <summary>
        /// The inspector limits this to 1 to 5, and AddSpinLog sets it back to 1 when a test ends.
        /// </summary>
        [Range(1, 5)]
        public float _timeScaleMultiplier = 1f;

        public void Awake()
        {
            // Assigned on Awake with no check, so the last instance to wake is the one kept.
            Instance = this;
        }
        

        public void Start()
        {
        }

        public bool RISK_ALWAYS_WIN;

        [Header("zadeli nasobok betu (nasobok musi byt definovany)")]
        public float _testNasobok = 1;

        [Header("toto nic nerobi len informuje ci bol loose brain zapaty posledny otoc")]
        public bool IS_LOOSE_BRAIN_ACTIVE;


        [Header("Test hrania automatu")] 
        public long TestCredit = 10000;
        public long TestBet = 150;
        public long MaxPocetOtocov = 50000;

        public int WIN_SPINS_AFTER_PURCHASE = 0;

        public bool _testZadelNasobok { get; set; }


        [ShowAsButton("Zadel nasobok")]
        public void ZadelNasobok()
        {
            // The flag is true only during the SpinButtonClick call, so only code running inside
            // that call sees it.
            _testZadelNasobok = true;
            LevelEngine.Instance.SpinButtonClick();
            _testZadelNasobok = false;
        }


        public bool _testZadelFeatureGame { get; set; }



        
        [ShowAsButton("Zadel Fíčurovku")]
        public void ZadelFeatureHru()
        {
            _testZadelFeatureGame = true;
            LevelEngine.Instance.SpinButtonClick();

            _testZadelFeatureGame = false;
        }

        [ShowAsButton("", "SaveLog")]
        public void SaveLog()
        { 
            FileSaveHelper.Save("GameplayLog.txt", m_logs);
        }

        [ShowAsButton("", "ClearLog")]
        public void ClearLog()
        {

            m_logs.Clear();
            SaveLog();
        }
        
        [ShowAsButton("", "FastCreateLog")]
        public void FastCreateLog()
        {            
            // Simulates spins without the engine. Each round pays the bet, asks BrainScript for a
            // win prototype at that bet and adds BetWinMultiplier times the bet, truncated to
            // whole credits. Example: credit 10000, bet 150 and multiplier 2.5 give 9850 + 375 =
            // 10225, logged as "1 10000 150 375 10225".
            long iT = 0;
            long oldCredit = 0;
            long newCredit = 0;
            long totalWin = 0;
            bool breakTest = false;

            // The loop ends when credits no longer exceed the bet, or when the spin count passes a
            // positive MaxPocetOtocov, or after 100000 spins in any case. The MaxPocetOtocov flag
            // is only checked at the next loop test, so the round that sets it still runs.
            while (TestCredit > TestBet && breakTest == false)
            {
                if (MaxPocetOtocov > 0 && iT > MaxPocetOtocov)
                {
                    breakTest = true;
                }

                oldCredit = TestCredit;

                iT++;

                TestCredit -= TestBet;

                IWinPrototypeVo winPrototypeVo = BrainScript.Instance.GetWinPrototypeVoByBet(TestBet, LevelScreenView.Instance._CurrentSlotsDefinition._LevelPrefabId);

                totalWin = (long)(winPrototypeVo.BetWinMultiplier * TestBet);

                TestCredit += totalWin;

                newCredit = TestCredit;

                var temp = iT + " " + oldCredit + " " + TestBet + " " + totalWin + " " + newCredit;

                m_logs.Add(temp);

                if (IS_LOG_ENABLED)
                    Debug.Log("spin:" + iT + " creditsBeforeSpin:" + oldCredit + " bet:" + TestBet + " totalWin:" + totalWin + " creditsAfterSpin:" + newCredit);

                if (iT > 100000)
                    break;
            }
        }

        public void AddSpinLog(long bet, long totalWin)
        {
            if (IS_LOG_ENABLED == false)
                return;

            // The before-balance adds the bet to the current soft currency, and the after-balance
            // adds the win to it.
            var balanceBeforeBet = UserModel.Instance.UserProfileVo.SoftCurrency + bet;
            var balanceAfterWin = UserModel.Instance.UserProfileVo.SoftCurrency + totalWin;
            var temp = m_logs.Count + " " + _testCurrentSpin + " " + balanceBeforeBet + " " + bet + " " + totalWin + " " + balanceAfterWin + " " + ProfileHelper.GetPlayerLevel();

            m_logs.Add(temp);
            Debug.Log(temp);

            // The counter goes up until it reaches _testTotalSpins, and the next call ends the
            // test. Starting from 0 with a total of 100, the 101st logged spin ends the test.
            if (_testCurrentSpin < _testTotalSpins)
                _testCurrentSpin++;
            else
            {
                LevelEngine.Instance.StopAutoSpin();
                IS_AUTO_TEST_MODE = false;
                IS_LOG_ENABLED = false;
                _testCurrentSpin = 0;
                _testTotalSpins = 0;
                _timeScaleMultiplier = 1;
                LevelEngine.Instance.RefreshTimeScale();
                Debug.LogError("-----TEST COMPLETE-----");
            }
        }

        public void Update()
        {
        }
    }
}
