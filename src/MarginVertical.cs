/*
 * Holds the top and bottom margins that AlignFormaterVertical adds around each stacked item.
 */
using UnityEngine;
using UnityEngine.UI;

public class MarginVertical : MonoBehaviour
{

	public float _Top;
	public float _Bottom;
}
