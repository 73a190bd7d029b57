/*
 * Computes one world-space box enclosing every collider on a transform and its children.
 */
using UnityEngine;

namespace RalvoRo
{
    public static class BoundsHelper
    {
        /// <summary>
        /// 物体及其子物体上所有碰撞体的包围盒
        /// </summary>
        public static Bounds GetColliderBounds(Transform trans)
        {
            // With no colliders this zero-size box at the transform's position is returned;
            // otherwise the first collider's bounds replace it, so that point need not lie inside.
            Bounds bounds = new Bounds(trans.position, Vector3.zero);
            Collider[] colliders = trans.GetComponentsInChildren<Collider>();
            for (int i = 0; i < colliders.Length; i++)
            {
                if (i == 0)
                {
                    bounds = colliders[i].bounds;
                }
                else
                {
                    bounds.Encapsulate(colliders[i].bounds);
                }
            }
            return bounds;
        }
    }
}
