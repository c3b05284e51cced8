using System.Collections.Generic;
using UnityEngine;

namespace Assets.External_Assets.Utils
{
    /// <summary>
    /// A path given by its waypoints (local positions), walked with MathHelper._pointOnLineMultiLine.
    /// </summary>
    public class PolyBezier : MonoBehaviour
    {
        public List<Vector3> _waypoints = new List<Vector3>();
    }
}
