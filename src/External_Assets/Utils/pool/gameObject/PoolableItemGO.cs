using UnityEngine;

namespace Assets.External_Assets.Utils.pool.gameObject
{
    /// <summary>
    /// Marks an object made by ObjectFactoryGO; _destroy gives it back to the pool instead of
    /// destroying it.
    /// </summary>
    public class PoolableItemGO : MonoBehaviour
    {
        /// <summary>
        /// The Resources path the object was made from (its pool).
        /// </summary>
        internal string _resId;

        public void _destroy()
        {
            if (ObjectPoolGO.Instance != null && _resId != null)
            {
                ObjectPoolGO.Instance.Push(this);
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
