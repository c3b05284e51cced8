/*
 * Holds one prize row's text animator, icon animator, id, credit amount, end color and height used
 * by the popup's stacking.
 */
using Assets.External_Assets.Utils;
using UnityEngine;

public class WheelTableItem : MonoBehaviour {
    public TextHelper _TextHelper;
    public Color      _EndColor;

    public DynamicMaterialAnimator _IconDynamicMaterialAnimator;
    
    public int _Id;
    public long _Currency;

    public float _height = 50;
	
    // Update is called once per frame
    void Update() {
		
    }
}
