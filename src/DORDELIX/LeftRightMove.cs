/*
 * Slides _Target along local X by _Speed on each Update2 call and wraps it to the opposite bound
 * when it passes one, scrolling endlessly in the direction _IsLeft selects. _DimesionX.x acts as
 * the right bound and _DimesionX.y as the left.
 */
using Assets.Main.src.app.utils;
using UnityEngine;

namespace Assets.DORDELIX
{
    public class LeftRightMove : UpdateInEditor
    {
        public bool _ScaleOrientation;
        public Transform _Target;
        public Vector2 _RandomDimesionY;
        public Vector2 _DimesionX;
        public float _DelayOnEnd = 5;
        public float _Speed = 1f;

        public bool _IsLeft = true;

        public LeftRightMove()
        {

        }

        private void Refresh()
        {
            if (_ScaleOrientation)
            {
                
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            Refresh();
        }

        protected override void Update2()
        {
            if (_IsLeft == false)
            {
                // The step is a fixed distance per call, not scaled by frame time, so the visible
                // speed depends on how often Update2 runs.
                _Target.localPosition += new Vector3(_Speed, 0f, 0f);

                // Passing the right bound jumps to the left bound: with _DimesionX (10, -10) and
                // _Speed 1, x goes 9, 10, 11 and then becomes -10.
                if(_Target.localPosition.x>_DimesionX.x)
                {
                    _Target.localPosition = new Vector3(_DimesionX.y,_Target.localPosition.y,_Target.localPosition.z);
                    Refresh();
                }
            }
            else
            {
                _Target.localPosition -= new Vector3(_Speed, 0f, 0f);

                // Mirror case: passing the left bound jumps to the right bound.
                if (_Target.localPosition.x < _DimesionX.y)
                {
                    _Target.localPosition = new Vector3(_DimesionX.x, _Target.localPosition.y, _Target.localPosition.z);
                    Refresh();
                }
            }
        }
    }
}
