using System.Collections.Generic;

namespace Assets.External_Assets.Utils.extensions
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// True for null and for a destroyed Unity object (which only compares equal to null
        /// through UnityEngine.Object's own == operator).
        /// </summary>
        public static bool IsNullOrDestroyed(this object obj)
        {
            if (obj == null) return true;
            var unityObject = obj as UnityEngine.Object;
            return (object)unityObject != null && unityObject == null;
        }

        /// <summary>
        /// Destroys the object (at the end of the frame) unless it is already null or destroyed.
        /// </summary>
        public static void DestroySave(this UnityEngine.Object obj)
        {
            if (!obj.IsNullOrDestroyed())
            {
                UnityEngine.Object.Destroy(obj);
            }
        }

        /// <summary>
        /// Copies every entry of other into dictionary, overwriting equal keys.
        /// </summary>
        public static void Merge(this Dictionary<string, object> dictionary, Dictionary<string, object> other)
        {
            foreach (var pair in other)
            {
                dictionary[pair.Key] = pair.Value;
            }
        }
    }
}
