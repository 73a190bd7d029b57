/*
 * Rotates a model set through SetModel, either spinning it by itself or following pointer drags.
 * Update and OnDrag write a yaw/pitch pair into targetRot, and FixedUpdate slerps the model toward
 * it. Pointer enter turns on drag rotation. Leaving, or ending a drag while outside, restores the
 * original pitch and resumes the spin.
 */
using UnityEngine;
using UnityEngine.EventSystems;
namespace RalvoRo
{
    public class LabObj3DShowDrag : MonoBehaviour, IDragHandler,IPointerEnterHandler,IPointerExitHandler,IEndDragHandler, IBeginDragHandler
    {
        /// <summary>
        /// Serves two purposes: the per-frame yaw step in degrees while spinning, and the Slerp
        /// fraction in FixedUpdate, where 1 snaps straight to the target.
        /// </summary>
        public float rotateSmoothing = 1.0f;
        public bool HorizontalRotation;
        public bool VerticalRotation;
        public float thetaSpeed = 250f;
        public float phiSpeed = 120f;
        float dx, dy;
        /// <summary>
        /// x holds yaw and y holds pitch in degrees, which is why Quaternion.Euler receives them
        /// swapped.
        /// </summary>
        Vector2 euler;
        Quaternion targetRot;
        Quaternion targetOrgRot;

        bool bEnter;
        bool bDrag;
        Transform modelTransform;
        // Use this for initialization
        void Start()
        {
            
        }

        /// <summary>
        /// Must be called before rotation works, because FixedUpdate skips a null model and euler
        /// is seeded here.
        /// </summary>
        public void SetModel(Transform trans)
        {
            modelTransform = trans;
            euler = new Vector2(modelTransform.localEulerAngles.y, modelTransform.localEulerAngles.x);
            targetOrgRot = modelTransform.localRotation;
        }

        void Update()
        {
            if (!HorizontalRotation)
            {
                // The step is per frame, so the spin speed follows the frame rate.
                euler.x += rotateSmoothing;
                //自动旋转
                targetRot = Quaternion.Euler(euler.y, euler.x, 0);
            }
        }

        public void FixedUpdate()
        {
            if (modelTransform)
            {
                modelTransform.localRotation = Quaternion.Slerp(modelTransform.localRotation, targetRot, rotateSmoothing);
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                // A 10-pixel horizontal drag at thetaSpeed 250 gives 10 × 250 × 0.002 = 5 degrees.
                dx = eventData.delta.x * thetaSpeed * 0.002f;
                dy = eventData.delta.y * phiSpeed * 0.002f;

                if(HorizontalRotation)
                   euler.x -= dx;

                if(VerticalRotation)
                     euler.y += dy;

                targetRot = Quaternion.Euler(euler.y, euler.x, 0);
            }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            bDrag = true;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            bDrag = false;
            // If the pointer left during the drag, the reset deferred by OnPointerExit happens
            // here: the pitch returns to its original value, the yaw is kept, and the spin
            // resumes.
            if (!bEnter)
            {
                HorizontalRotation = false;
                euler = new Vector2(euler.x, targetOrgRot.eulerAngles.x);
                //转回去
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            bEnter = true;
            HorizontalRotation = true;
            VerticalRotation = true;
        }
        public void OnPointerExit(PointerEventData eventData)
        {
            bEnter = false;
            // While dragging, exit leaves rotation enabled and OnEndDrag does the reset instead.
            if (!bDrag)
            {
                HorizontalRotation = false;
                VerticalRotation = false;
                //转回去
                euler = new Vector2(euler.x, targetOrgRot.eulerAngles.x);
            }
        }
    }
}
