/*
 * Each frame pins _Moving to _Target's position on the z = 0 plane plus _Offset. It keeps _Moving
 * below a top border when _TopBorder is set and can rescale it to a fixed global scale. Refresh
 * runs the same step at once.
 */
using UnityEngine;
namespace Assets.Main.src.app.screens.cityBuilder.view
{
	public class MovingWithObject: MonoBehaviour
	{
		public bool _GlobalScale;
		public float _TargetGlobalScaleOffset;
		public bool _TopBorder = true;
		public int _DefaultResolution = 480;
		public float _HeightBordersOffset = 25;
		public float _TargetGlobalScale = 1;
		public Vector3 _Offset = new Vector3 ();
		public GameObject _Target;
		public GameObject _Moving;
		
		public
		void SetTarget(GameObject obj)
		{
			_Target = obj;
        }
		public
		void Refresh()
		{
			Update();
        }
		public
		void SetMoving(GameObject obj)
		{
			_Moving = obj;
		}
		
		private
		void Update()
		{
			if (_Moving != null && _Target!= null) {
				Vector3 result = _Target.transform.position;
				result.z = 0f;
				if(_Moving.transform.parent != null){
					// Both offset axes use the parent's x scale.
					result.x += _Offset.x * _Moving.transform.parent.lossyScale.x;
					result.y += _Offset.y * _Moving.transform.parent.lossyScale.x;
				}else{
					result.x += _Offset.x;
					result.y += _Offset.y;
				}
				// Example: a 960 px screen with _DefaultResolution 480 gives a ratio of 0.5, so
				// maxY = 480 × 0.5 − 25 = 215.
				float ratio = (float)_DefaultResolution / (float) Screen.height;
				if(_TopBorder){
					float maxY= (Screen.height * 0.5f) * ratio  - _HeightBordersOffset;
					if(result.y > maxY){
						result.y = maxY;
                    }
                }

				_Moving.transform.position = result;
				
				if(_GlobalScale){
					float targetScale = _TargetGlobalScale;
					if(_Moving.transform.parent != null){
						// Example: _TargetGlobalScale 1, parent scale 2 and offset 0.1 give 0.5 +
						// 0.2 = 0.7.
						targetScale = _TargetGlobalScale / _Moving.transform.parent.lossyScale.x;
						targetScale += _TargetGlobalScaleOffset * _Moving.transform.parent.lossyScale.x;
					}
					_Moving.transform.localScale = new Vector3(targetScale,targetScale,targetScale);
				}
			}
		}
	}
}
