/*
 * Holds a lucky-wheel pointer list together with a prerequisite and a limit on spins collected; it
 * stores values only and has no logic of its own.
 */
using System;
using Assets.Main.src.app.screens.specialOffer.condition;
using UnityEngine;
using System.Collections.Generic;
namespace Assets.Main.src.app.specialOffer
{

	internal class ConditionLuckyWheelPointer : Condition
	{
		public int _LimitSpinCollected;
		public int _PrerequisiteSpinCollected;
		public List<int> _Pointer = new List<int>();

		/// <summary>
		/// The limit defaults to Int32.MaxValue, i.e. no practical cap; the field initializer list
		/// is replaced by the argument, so null here leaves _Pointer null.
		/// </summary>
		public ConditionLuckyWheelPointer(List<int> pointer, int prerequisiteSpinCollected = 0, int limitSpinCollected = Int32.MaxValue)
		{
			_Pointer = pointer;
			_PrerequisiteSpinCollected = prerequisiteSpinCollected;
			_LimitSpinCollected = limitSpinCollected;
		}
	}
}
