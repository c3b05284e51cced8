/*
 * Serializable record of one winning line that pairs its display colour with the integer path it
 * covers.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Main.src.game.common {
    [System.Serializable]
    public class LineDefinitionVo
    {
        public Color Color;

        //v ktorom riadku a stlpci sa zobrazi
        public List<int> Path;
        
        public LineDefinitionVo(Color color, List<int> path)
        {
            Color = color;
            Path = path;
        }
    }
}
