/*
 * MonoBehaviour that keeps the player's NewGameStateVo in memory and writes it to
 * SimpleLocalStorage; Awake sets Instance and loads. Init reads both the current state and the old
 * GameStateVO, and copies the session count and audio settings from the old one a single time.
 * Save only marks the state dirty, and Update writes it at most once per REFRESH_SAVE_TIME seconds
 * unless an instant save is requested.
 */
using System;
using Assets.External_Assets.Utils.storage;
using UnityEngine;

namespace Assets.Main.src.app.model
{
    public class GameModel : MonoBehaviour
    {
        public static GameModel Instance;

        private const String NewGameState = "NewGameState";
        private const String GameStateOld = "GameState";

        public NewGameStateVo _GameStateVo;
        public GameStateVO _GameStateVoOld;
        private const float REFRESH_SAVE_TIME = 1.0f;

        /// <summary>
        /// Dirty flag: Save sets it and TrySave clears it after writing, so several Save calls
        /// within one interval produce a single write.
        /// </summary>
        private bool m_canSaveGameState;
        private float m_saveTime = REFRESH_SAVE_TIME;

        private void Awake()
        {
            Instance = this;
            Init();
        }

        private void Start()
        {
        }

        public void Init()
        {
            _GameStateVo = SimpleLocalStorage.Get<NewGameStateVo>(NewGameState);
            if (_GameStateVo == null)
            {
                _GameStateVo = new NewGameStateVo();
            }

            _GameStateVoOld = SimpleLocalStorage.Get<GameStateVO>(GameStateOld);
            if (_GameStateVoOld == null)
            {
                _GameStateVoOld = new GameStateVO();
            }

            // Migration runs only for an old state that was actually played. The empty fallback
            // created above has SessionCounter 0, so it is skipped.
            if (!_GameStateVoOld.IsGameStateMigrated && _GameStateVoOld.SessionCounter > 0)
            {
                // Values are copied only while the new state has no sessions, so an already
                // counted player keeps their own settings. The old state is marked migrated and
                // saved either way, which stops this block on later launches; the copied values
                // reach storage on a later Save.
                if (_GameStateVo.SessionCounter <= 0)
                {
                    _GameStateVo.SessionCounter = _GameStateVoOld.SessionCounter;
                    _GameStateVo.IsMusicEnabled = _GameStateVoOld.IsMusicEnabled;
                    _GameStateVo.IsSoundEnabled = _GameStateVoOld.IsSoundEnabled;
                    _GameStateVo.IsNotificationsEnabled = true;
                }
                _GameStateVoOld.IsGameStateMigrated = true;
                SaveOldGameState();
            }
        }

        public void SaveOldGameState()
        {
            SimpleLocalStorage.Set(GameStateOld, _GameStateVoOld);
        }

        public void Save(bool instantSave = false)
        {
            m_canSaveGameState = true;
            if (instantSave)
            {
                TrySave();
            }
        }

        private void TrySave()
        {
            if (m_canSaveGameState)
            {
                SimpleLocalStorage.Set(NewGameState, _GameStateVo);
                m_canSaveGameState = false;
            }
        }

        private void Update()
        {
            // Counts down frame time and resets to one second when it runs out, so the dirty flag
            // is checked about once per second.
            m_saveTime -= Time.deltaTime;
            if (m_saveTime <= 0)
            {
                m_saveTime = REFRESH_SAVE_TIME;
                TrySave();
            }
        }
    }
}
