/*
 * Connects the spin button's press gestures to the current level's engine and lays out the button
 * for each state. A click spins, holding past the hold time starts auto spin, and every press also
 * stops auto spin, so pressing during auto spin ends it. SetState sets the texts, their positions
 * and colours, and the sprite. STATE_AUTO_SPIN is the only state that uses white text and the
 * auto-spin sprite.
 */
using System;
using Assets.External_Assets.Utils;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.app.model.user;
using Assets.Main.src.app.screens.levelScreen;
using Assets.Main.src.app.utils;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.game.components
{
    public class SpinButtonScript : MonoBehaviour
    {
        public const int STATE_SPIN = 1;
        public const int STATE_AUTO_SPIN = 2;
        public const int STATE_COLLECT = 3;

        public Text InfoText;
        public Text BigText;
        public Sprite SpinButton;
        public Sprite AutoSpinButton;
        public Image ButtonImage;


        private static Action acs;

        private void Awake()
        {
            // CLICK and HOLD are bound to the engine found on the current level when this Awake
            // runs, so LevelScreenView.Instance._currentLevel must already hold its level by then.
            // DOWN looks up the engine again on every press through its lambda.
            GetComponent<SaveMouseDown>().CLICK.AddListener(
                LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>().SpinButtonClick);

            GetComponent<SaveMouseDown>().HOLD.AddListener(
                LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>().StartAutoSpin);

            GetComponent<SaveMouseDown>().DOWN.AddListener(
                () => { LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>().StopAutoSpin(); });

            // Hold threshold passed to SaveMouseDown. Reaching it raises HOLD, which starts auto
            // spin.
            GetComponent<SaveMouseDown>().SetHoldTime(1.25f);
        }


        public void SetState(int state)
        {
            switch (state)
            {
                case STATE_SPIN:
                    BigText.transform.localPosition = new Vector3(0, 5, 0);
                    InfoText.transform.localPosition = new Vector3(0, -15, 0);
                    InfoText.color = BigText.color = ColorHelper.HexToColor("000000BB");

                    BigText.text = "SPIN";
                    InfoText.text = "HOLD FOR\nAUTOPLAY";
                    ButtonImage.sprite = SpinButton;
                    break;
                case STATE_AUTO_SPIN:
                    BigText.transform.localPosition = new Vector3(0, 5, 0);
                    InfoText.transform.localPosition = new Vector3(0, -18.3f, 0);
                    InfoText.color = BigText.color = Color.white;

                    BigText.text = "STOP";
                    InfoText.text = "AUTOPLAY\nACTIVE";
                    ButtonImage.sprite = AutoSpinButton;
                    break;
                case STATE_COLLECT:
                    // COLLECT has no info line, so the big text moves down to -5.
                    BigText.transform.localPosition = new Vector3(0, -5, 0);
                    InfoText.transform.localPosition = new Vector3(0, -18.3f, 0);
                    InfoText.color = BigText.color = ColorHelper.HexToColor("000000BB");

                    BigText.text = "COLLECT";
                    InfoText.text = String.Empty;
                    ButtonImage.sprite = SpinButton;
                    break;
                default:
                    // Any unknown state shows the spin layout, but with the big text higher, at
                    // 8.5 instead of the 5 used by STATE_SPIN.
                    BigText.transform.localPosition = new Vector3(0, 8.5f, 0);
                    InfoText.transform.localPosition = new Vector3(0, -15, 0);
                    InfoText.color = BigText.color = ColorHelper.HexToColor("000000BB");

                    BigText.text = "SPIN";
                    InfoText.text = "HOLD FOR\nAUTOPLAY";
                    ButtonImage.sprite = SpinButton;
                    break;
            }
        }
    }
}
