/*
 * When RefreshPosition runs with _Enabled set, it lays out the direct children of this transform
 * in a grid of _ItemsWidth columns, skipping any listed in _IgnoreListTransforms. Each child's
 * local position comes from its index: column i % _ItemsWidth times _SpaceWidth and row i /
 * _ItemsWidth times _SpaceHeight, offset by _StartX and _StartY.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Assets.Main.src.app.utils
{
    [ExecuteInEditMode]
    public class AlignHelper : MonoBehaviour
    {
        public Transform[] _IgnoreListTransforms;
        public float _SpaceWidth;
        public float _SpaceHeight;
        public float _StartX;
        public float _StartY;
        public bool _Enabled;
        public bool _CenterX;
        public int _ItemsWidth = 1;

        public void RefreshPosition()
        {
            if (_Enabled)
            {
                // The result includes inactive objects and this transform itself; the parent check
                // keeps only direct children, in the order returned.
                var comps = GetComponentsInChildren<Transform>(true);
                var list = new List<Transform>();

                for (int i = 0; i < comps.Length; i++)
                {
                    var comp = comps[i];
                    if ((comp.parent == gameObject.transform && IndexOf(_IgnoreListTransforms,comp)== -1))
                    {
                        list.Add(comp);
                    }
                }

                float startX = 0f;
                if (_CenterX)
                {
                   // Centering uses one row's width, or fewer columns when there are fewer
                   // children: 3 columns at width 10 give startX -10, placing columns at -10, 0
                   // and 10.
                   int safeItems = list.Count;
                   if(list.Count >= _ItemsWidth)
                       safeItems = _ItemsWidth;

                   startX -= safeItems*_SpaceWidth*0.5f;
                   startX += _SpaceWidth * 0.5f;
                }

                for (int i = 0; i < list.Count; i++)
                {
                    var comp = list[i];
                    // The row offset is added to Y, so a positive _SpaceHeight places later rows
                    // higher.
                    comp.localPosition = new Vector3(startX+_StartX+(i % _ItemsWidth) * _SpaceWidth, _StartY+(i / _ItemsWidth) * _SpaceHeight, 0f);
                }
            }
        }

        /// <summary>
        /// Linear search by reference; returns -1 when the item is absent.
        /// </summary>
        public int IndexOf(Transform[] array,Transform item)
        {
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] == item)
                    return i;
            }

            return -1;
        }
    }
}
