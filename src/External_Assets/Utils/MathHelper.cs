using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.External_Assets.Utils
{
    public static class MathHelper
    {
        public static bool IsEquel(float a, float b)
        {
            return Mathf.Approximately(a, b);
        }

        /// <summary>
        /// Rounds to the given number of significant digits: (123456, 2) → 120000.
        /// </summary>
        public static double RoundToSignificantDigits(double value, int digits)
        {
            if (value == 0)
            {
                return 0;
            }
            double scale = Math.Pow(10, Math.Floor(Math.Log10(Math.Abs(value))) + 1);
            return scale * Math.Round(value / scale, digits);
        }

        /// <summary>
        /// Unit vector in the XY plane at angle degrees from the X axis.
        /// </summary>
        public static Vector3 VectorFromAngle(float angle)
        {
            float rad = angle * Mathf.Deg2Rad;
            return new Vector3(Mathf.Cos(rad), Mathf.Sin(rad), 0);
        }

        /// <summary>
        /// Unit vector pointing from from to to.
        /// </summary>
        public static Vector3 VectorDirectionFromPosition(Vector3 from, Vector3 to)
        {
            return (to - from).normalized;
        }

        /// <summary>
        /// Rotation about Z that turns the X axis towards the direction from from to to, plus
        /// offset degrees.
        /// </summary>
        public static Quaternion RotationFromVectors(Vector3 from, Vector3 to, float offset)
        {
            Vector3 direction = to - from;
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            return Quaternion.Euler(0, 0, angle + offset);
        }

        /// <summary>
        /// The point at t (0 = first waypoint, 1 = last) along the polyline through the waypoints,
        /// each segment taking an equal share of t; t outside 0..1 is clamped.
        /// </summary>
        public static Vector3 _pointOnLineMultiLine(List<Vector3> waypoints, float t)
        {
            if (waypoints.Count == 1)
            {
                return waypoints[0];
            }
            int segments = waypoints.Count - 1;
            float position = Mathf.Clamp01(t) * segments;
            int index = Mathf.Min((int)position, segments - 1);
            return Vector3.Lerp(waypoints[index], waypoints[index + 1], position - index);
        }
    }
}
