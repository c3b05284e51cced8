/*
 * Each object comes from ObjectPoolGO when that pool has one for resId; otherwise the prefab at
 * resId is instantiated. Either way the object is switched on before it is returned.
 */
using UnityEngine;

namespace Assets.External_Assets.Utils.pool.gameObject
{
    /// <summary>
    /// Hands out active copies of Resources prefabs, reusing pooled ones first.
    /// </summary>
    public static class ObjectFactoryGO
    {
        public static PoolableItemGO _getNewObject(string resId)
        {
            PoolableItemGO item = ObjectPoolGO.Instance != null ? ObjectPoolGO.Instance.Pop(resId) : null;
            if (item == null)
            {
                GameObject obj = Object.Instantiate(Resources.Load<GameObject>(resId));
                item = obj.GetComponent<PoolableItemGO>();
                if (item == null)
                {
                    item = obj.AddComponent<PoolableItemGO>();
                }
                // Tagging the new object with resId makes its later _destroy push it onto that
                // path's stack.
                item._resId = resId;
            }
            item.gameObject.SetActive(true);
            return item;
        }
    }
}
