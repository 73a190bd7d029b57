/*
 * Draws a circle into a LineRenderer by sampling points of a Circle3d built from a center, the
 * Normal field and a radius. SetLimit can clip the arc to a sphere around a transform. The arc
 * then ends where DrawLine.GetRayCastHitPoint finds a tagged collider. Also holds Gizmos helpers
 * that trace 2D and 3D circles as line segments.
 */
using System.Collections.Generic;
using RalvoRo.NDMath;
using UnityEngine;

namespace RalvoRo
{
    /// <summary>
    /// Start also runs in the editor, so width and colour apply without entering play mode.
    /// </summary>
    [ExecuteInEditMode]
    public class DrawCircle3D : MonoBehaviour
    {
        public LineRenderer Line;
        public float LineWidth = 0.1f;
        public Color LineColor = Color.red;

        private bool _isLimitDraw;
        private float _fLimitRadius;
        private Transform _tLimitCenter;


        /// <summary>
        /// Plane normal for every circle built by DoDraw.
        /// </summary>
        public Vector3 Normal = new Vector3(0, 0, 0.5f);
        public float CircleRadius = 1.0f;
        public Vector3 CircleCenter = Vector3.zero;
        public Transform Target; //CircleMainCenter
        public Vector3 TargetPos;

        /// <summary>
        /// Reused buffer, cleared and rebuilt on each draw and then copied into the LineRenderer.
        /// </summary>
        private List<Vector3> _Points = new List<Vector3>();
        private bool _showRight;
        private float _fROffest;

        void Start()
        {
            if (Target == null)
            {
                Target = transform;
            }

            if (Line == null)
            {
                Line = GetComponent<LineRenderer>();
            }

            if (Line != null)
            {
                // Width and colour are read only here, so changing LineWidth or LineColor later
                // has no effect until Start runs again.
                Line.SetWidth(LineWidth, LineWidth);
                Line.SetColors(LineColor, LineColor);
            }
        }

        public void ClearCircle()
        {
            _Points.Clear();
            // Requires Line to be set; setting zero vertices hides the line.
            Line.SetVertexCount(_Points.Count);
            Line.SetPositions(_Points.ToArray());
        }

        public void SetLimit(bool enableLimit, Transform tLimitCenter, float fLimitRadius, bool showRight = true)
        {
            _isLimitDraw = enableLimit;
            _tLimitCenter = tLimitCenter;
            // The argument is halved, so callers pass a diameter: 4 keeps points within 2 units of
            // the limit center.
            _fLimitRadius = fLimitRadius / 2;
            _showRight = showRight;
        }

        public void DoDraw(Vector3 center, float radius ,bool IsClockwise = false)
        {
            Circle3d circle = new Circle3d(center, Normal, radius);
            DrawCircle(ref circle , IsClockwise);
        }

        protected void DrawCircle(ref Circle3d circle , bool IsClockwise = false)
        {
            
            // There are 200 slices and 201 samples. Angle index (i + 50) % 200 starts a quarter
            // turn in, and sample 200 maps back to index 50, so the circle closes on its first
            // point.
            int nSlices = 200;
            float deltaAngle = IsClockwise ? -Mathf.PI*2 / nSlices : Mathf.PI*2/nSlices;

            _Points.Clear();
            // A counterclockwise circle with radius up to 1/cos(π/8) ≈ 1.082 ignores the limit
            // entirely.
            bool showAll = !IsClockwise && circle.Radius <= 1/Mathf.Cos(Mathf.PI*2/16);  
            for (int i = 0; i <= nSlices; i++)
            {
                Vector3 now = circle.Eval((i+nSlices/4) % nSlices * deltaAngle);
                if (showAll)
                {
                    _Points.Add(now);
                }
                else if(CheckLimit(now))
                {
                    _Points.Add(now);
                }
                else if(_Points.Count > 0)
                {                    
                    // At the first outside sample after inside ones, a cast between the last kept
                    // point and that sample finds the boundary. Up to five trailing points farther
                    // out than the hit are popped, the hit becomes the last vertex, and sampling
                    // stops. _tLimitCenter must be non-null whenever the limit is enabled.
                    Vector3 hitPoint = DrawLine.GetRayCastHitPoint(_Points[_Points.Count-1] ,now , _tLimitCenter.position);
                    float hitDistance = Vector3.Distance(hitPoint , _tLimitCenter.position);
                    for(var j = 0 ; j < 5 && _Points.Count > 0 ; j++)
                    {
                        if (Vector3.Distance(_Points[_Points.Count-1] , _tLimitCenter.position) > hitDistance)
                        {
                            _Points.Remove(_Points[_Points.Count-1]);
                        }
                    }
                    _Points.Add(hitPoint);
                    break;
                }
            }
            Line.SetVertexCount(_Points.Count);
            Line.SetPositions(_Points.ToArray());
        }

        private bool CheckLimit(Vector3 point)
        {
            if (!_isLimitDraw)
                return true;

            // The boundary is inclusive: a point exactly at the radius counts as inside.
            return Vector3.Distance(point, _tLimitCenter.position) <= _fLimitRadius;
        }

        /// <summary>
        /// Gizmos calls only draw from inside OnDrawGizmos. It traces 40 segments and restores the
        /// previous Gizmos.color afterwards.
        /// </summary>
        protected void DrawCircleGizmo(ref Circle2d circle, Color color)
        {
            int nSlices = 40;
            float deltaAngle = Mathf.PI * 2f / nSlices;

            Vector3 last = circle.Eval(0);
            Color OrgColor = Gizmos.color;
            Gizmos.color = color;
            for (int i = 1; i <= nSlices; i++)
            {
                Vector3 now = circle.Eval(i * deltaAngle);
                Gizmos.DrawLine(last, now);
                last = now;
            }
            Gizmos.color = OrgColor;
        }

        protected void DrawCircle(Vector2 center, float radius, Color color)
        {
            Circle2d circle = new Circle2d(ref center, radius);
            int nSlices = 40;
            float deltaAngle = Mathf.PI * 2f / nSlices;

            Vector3 last = circle.Eval(0);
            Color OrgColor = Gizmos.color;
            Gizmos.color = color;
            for (int i = 1; i <= nSlices; i++)
            {
                Vector3 now = circle.Eval(i * deltaAngle);
                Gizmos.DrawLine(last, now);
                last = now;
            }
            Gizmos.color = OrgColor;
        }

        /// <summary>
        /// The count sets the number of segments; a count of 0 or less draws nothing, because the
        /// loop never runs.
        /// </summary>
        protected void DrawCircle(Circle3d circle, Color color, int count = 20)
        {

            float deltaAngle = Mathf.PI * 2 / count;

            Vector3 last = circle.Eval(0);
            Color OrgColor = Gizmos.color;
            Gizmos.color = color;
            for (int i = 1; i <= count; i++)
            {
                Vector3 now = circle.Eval(i * deltaAngle);
                Gizmos.DrawLine(last, now);

                last = now;
            }
            Gizmos.color = OrgColor;
        }
    }
}
