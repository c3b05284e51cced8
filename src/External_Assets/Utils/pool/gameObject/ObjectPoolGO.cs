using System.Collections.Generic;
using UnityEngine;

namespace Assets.External_Assets.Utils.pool.gameObject
{
    /// <summary>
    /// Holds the pooled objects returned by PoolableItemGO._destroy, inactive and parented under
    /// this object, one stack per Resources path. Without an ObjectPoolGO nothing is pooled.
    /// </summary>
    public class ObjectPoolGO : MonoBehaviour
    {
        public static ObjectPoolGO Instance;

        private readonly Dictionary<string, Stack<PoolableItemGO>> m_Pool = new Dictionary<string, Stack<PoolableItemGO>>();

        private void Awake()
        {
            Instance = this;
        }

        internal void Push(PoolableItemGO item)
        {
            Stack<PoolableItemGO> stack;
            if (!m_Pool.TryGetValue(item._resId, out stack))
            {
                stack = new Stack<PoolableItemGO>();
                m_Pool[item._resId] = stack;
            }
            item.gameObject.SetActive(false);
            item.transform.SetParent(transform, false);
            stack.Push(item);
        }

        /// <summary>
        /// A pooled object for the path, or null when there is none left.
        /// </summary>
        internal PoolableItemGO Pop(string resId)
        {
            Stack<PoolableItemGO> stack;
            if (m_Pool.TryGetValue(resId, out stack))
            {
                while (stack.Count > 0)
                {
                    var item = stack.Pop();
                    if (item != null)
                    {
                        return item;
                    }
                }
            }
            return null;
        }
    }
}
