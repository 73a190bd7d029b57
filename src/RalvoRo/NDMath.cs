using UnityEngine;

namespace RalvoRo.NDMath
{
    /// <summary>
    /// 空间中的圆：圆心、法线和半径
    /// </summary>
    public struct Circle3d
    {
        private Vector3 center;
        private Vector3 axisX;
        private Vector3 axisY;
        private float radius;

        public Circle3d(Vector3 center, Vector3 normal, float radius)
        {
            this.center = center;
            this.radius = radius;
            // Two unit axes at right angles to the normal; for a normal along z they are x and y.
            Vector3 n = normal.normalized;
            axisX = Vector3.Cross(Mathf.Abs(n.y) < 0.99f ? Vector3.up : Vector3.right, n).normalized;
            axisY = Vector3.Cross(n, axisX);
        }

        public float Radius
        {
            get { return radius; }
        }

        /// <summary>
        /// 圆上角度为angle（弧度）的点
        /// </summary>
        public Vector3 Eval(float angle)
        {
            return center + (axisX * Mathf.Cos(angle) + axisY * Mathf.Sin(angle)) * radius;
        }
    }

    /// <summary>
    /// 平面上的圆
    /// </summary>
    public struct Circle2d
    {
        private Vector2 center;
        private float radius;

        public Circle2d(ref Vector2 center, float radius)
        {
            this.center = center;
            this.radius = radius;
        }

        public Vector2 Eval(float angle)
        {
            return center + new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * radius;
        }
    }
}
