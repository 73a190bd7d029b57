/*
 * Draws a two-point LineRenderer line from a start point along slope k. The line ends where the
 * shared static GetRayCastHitPoint finds the nearest collider tagged "SphereLuoLunZi", which
 * DrawCircle3D also calls. The component also holds a stepping helper and a coroutine that keeps
 * firing small physics spheres.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RalvoRo
{
    public class DrawLine : MonoBehaviour
    {
        public LineRenderer Line;
        public float LineWidth = 0.15f;
        public Color LineColor = Color.red;

        public Transform Target; //CircleMainCenter
        /// <summary>
        /// Slope dy/dx, stored by DoDrawLine and read by GetNext.
        /// </summary>
        private float _fK;

        List<Vector3> _Points = new List<Vector3>();

        Material _mat;
        /// <summary>
        /// Step along x; DoDrawLine takes 200 steps, so the probe end lies 2 units ahead in x.
        /// </summary>
        private float _fStep = 0.01f;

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
                Line.SetWidth(LineWidth, LineWidth);
                Line.SetColors(LineColor, LineColor);
            }

            // Requires a Renderer on the same object, or this throws.
            _mat = GetComponent<Renderer>().materials[0];
        }

        /// <summary>
        /// For start (0,0,0) and k 0.5, EndPoint is (2,1,0). The line always extends toward +x and
        /// keeps start.z.
        /// </summary>
        public void DoDrawLine(Vector3 start, float k , Vector3 posCircleCenter)
        {
            _fK = k;
            Vector3 EndPoint = new Vector3(start.x + _fStep * 200, start.y + _fK * _fStep * 200, start.z);
            
            Vector3 hitPoint = GetRayCastHitPoint(start , EndPoint , posCircleCenter);

            _Points.Clear();
            _Points.Add(start);
            _Points.Add(hitPoint);
            Line.SetVertexCount(_Points.Count);
            Line.SetPositions(_Points.ToArray());
        }

        public static Vector3 GetRayCastHitPoint(Vector3 StartPoint , Vector3 EndPoint , Vector3 posCircleCenter)
        {
            // The ray starts at EndPoint and points back toward StartPoint with unlimited length,
            // so hits beyond StartPoint are included too.
            RaycastHit[] results = Physics.RaycastAll(EndPoint, StartPoint - EndPoint);
            if(results != null && results.Length > 0)
            {

                float minDistance = float.MaxValue;
                Vector3 hitPoint = EndPoint;
                
                // Only colliders tagged "SphereLuoLunZi" count. Of those, the one closest to
                // posCircleCenter wins. If none match, EndPoint is returned, as with no hits at
                // all.
                foreach(var result in results)
                {
                    string strlabel = result.collider.tag;
                    if (strlabel != "SphereLuoLunZi")
                        continue;

                    float distance = Vector3.Distance(result.point , posCircleCenter);
                    if(distance < minDistance)
                    {
                        minDistance = distance;
                        hitPoint = result.point;
                    }
                }
                return hitPoint;
            }
            return EndPoint;
        }


        /// <summary>
        /// Requires Line to be set; it hides the line by setting zero vertices.
        /// </summary>
        public void ClearLine()
        {
            _Points.Clear();
            Line.SetVertexCount(_Points.Count);
            Line.SetPositions(_Points.ToArray());
        }

        /// <summary>
        /// Advances one step along the line: with k 2 the point moves by (+0.01, +0.02).
        /// </summary>
        Vector3 GetNext(Vector3 v)
            {
                float x = v.x + _fStep;
                float y = _fK * _fStep + v.y;
                return new Vector3(x,y,v.z);
            }

        /// <summary>
        /// Runs until stopped. Every `time` seconds it spawns a trigger sphere of scale 0.05
        /// without gravity, kicks it with impulse dir*50, and destroys it after 10 seconds.
        /// </summary>
        IEnumerator FireSphere(Vector3 pos, Vector3 dir, float time)
        {
            while (true)
            {
                GameObject go = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                go.transform.position = pos;
                go.transform.localScale = Vector3.one * 0.05f;
                go.GetComponent<SphereCollider>().isTrigger = true;
                Rigidbody rg = go.AddComponent<Rigidbody>();
                rg.useGravity = false;
                rg.AddForce(dir * 50, ForceMode.Impulse);
                Destroy(go, 10);

                yield return new WaitForSeconds(time);
            }
        }
    }
}
