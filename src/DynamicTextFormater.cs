/*
 * Holds one inspector flag for dynamic text sizing, true by default.
 */
using UnityEngine;
using UnityEngine.UI;

public class DynamicTextFormater : MonoBehaviour
{

	public bool _DynamicTextSize = true;
}
