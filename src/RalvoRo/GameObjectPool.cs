/*
 * Keeps a singleton list of pooled objects; PutGameObject deactivates an object and detaches it to
 * the scene root before adding it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RalvoRo
{
    /// <summary>
    /// 对象池
    /// </summary>
    public class GameObjectPool : Singleton<GameObjectPool>
    {
        private List<GameObject> pool = new List<GameObject>();

        /// <summary>
        /// 把物体从场景放入池子：隐藏并脱离父节点
        /// </summary>
        public void PutGameObject(GameObject go)
        {
            go.SetActive(false);
            go.transform.SetParent(null);
            pool.Add(go);
        }
    }
}
