/*
 * Piggy-bank crash popup. Init takes a credit amount and an animation index and shows only that
 * animation. When any animation finishes, the level engine's auto-spin is stopped, the engine is
 * told the piggy closed, and the purchase reward popup opens with the credits.
 */
using System;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model.user;
using Assets.Main.src.app.screens;
using Assets.Main.src.game;
using DG.Tweening;
using System.Collections.Generic;
using Assets.External_Assets.Utils.extensions;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;

namespace Assets.Main.src.app.specialOffer
{
	public class PigyCrashView : ScreenView
	{
		private long m_Credits;
		
	    public List<AnimationBasic> _PiggyListSprites;
	    
	    private int m_index;
		
		public PigyCrashView()
		{
		}

		protected override void Awake()
		{
			base.Awake();

			foreach (var animationBasic in _PiggyListSprites)
			{
				animationBasic.SIGNAL_ANIMATION_COMPLETED.AddListener(AnimationCompleted);
			}
		}

		private void AnimationCompleted()
		{
			if (!LevelEngine.Instance.IsNullOrDestroyed())
			{
				LevelEngine.Instance.StopAutoSpin(false);
				LevelEngine.Instance.PiggyClosedComplete();
			}
			
			ScreenHolder.Instance.CloseAllPopups();
			ScreenHolder.Instance.ShowScreen("PurchaseRewardPopup", m_Credits);
		}

		public override bool CanClose()
		{
			return false;
		}

		public override void Init(params object[] initParams)
		{
			base.Init(initParams);

			// This is an unboxing cast, so the first parameter must be a boxed long; a boxed int
			// would throw.
			m_Credits = (long)initParams[0];
			
			foreach (var basic in _PiggyListSprites)
			{
				if (basic.gameObject.activeSelf)
				{
					basic.gameObject.SetActive(false);
				}
			}

			m_index = (int) initParams[1];
			
			// An index past the end is clamped to the last animation; for example, 5 with three
			// animations shows index 2.
			if (m_index >= _PiggyListSprites.Count)
			{
				m_index = _PiggyListSprites.Count - 1;
			}

			_PiggyListSprites[m_index].gameObject.SetActive(true);
		}
	}
}
