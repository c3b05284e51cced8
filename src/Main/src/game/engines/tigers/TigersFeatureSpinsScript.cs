/*
 * Drives a spins counter panel: one call picks one of three background sprites by bonus game type,
 * another shows a new spin count through the TextHelper's animated setter.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.External_Assets.Utils;
using Assets.External_Assets.DORDELIX.core;
using Assets.External_Assets.Utils.time;
using Assets.External_Assets.DORDELIX;
using Assets.External_Assets.Utils.screenshot;
using Assets.Main.src.app.components;
using DG.Tweening;
using Assets.Main.src.app;
using Assets.Main.src.app.screens.components;
using Assets.Main.src.app.model;
using Assets.Main.src.app.model.user;
using Assets.Main.src.game.components.simulator;

namespace Assets.Main.src.game.engines.tigers
{
	public class TigersFeatureSpinsScript : MonoBehaviour
	{
		public Image BgImage;

		public Sprite ImageSprite1;
		public Sprite ImageSprite2;
		public Sprite ImageSprite3;

		public TextHelper Text;

		void Start()
		{
		}

		public void SetBonusGameType(int bonusGameType)
		{
			// Only types 1, 2 and 3 change the sprite; any other value leaves the current
			// background as it is.
			if (bonusGameType == 1) BgImage.sprite = ImageSprite1;
			if (bonusGameType == 2) BgImage.sprite = ImageSprite2;
			if (bonusGameType == 3) BgImage.sprite = ImageSprite3;
		}

		public void RefreshSpin(int spinsCount)
		{
			Text.SetNumberWithAnimation(spinsCount,0.4f,0.0f);
		}

		void Update()
		{
		}
	}
}
