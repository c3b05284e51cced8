/*
 * Holds left and right margin values as inspector data, with no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class MarginFormater : MonoBehaviour {

	public float _Left;
	public float _Right;
}
