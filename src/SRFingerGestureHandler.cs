/*
 * Maps global touch gestures from the SR event system onto the camera through
 * FreeCameraController.Instance. Each nested component handles one Begin, Move or End event. Begin
 * handlers raise a shared static flag. Move handlers return early while another gesture's flag is
 * up, then clamp deltas at 20 and write Dx, Dy or Dz. End handlers zero those values and clear
 * their flag.
 */
using SRDevice.VLEventSystems;
using SRInputEventSystemLib;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The flags are static, so every handler instance reads and writes the same gesture state.
/// </summary>
public class SRFingerGestureHandler
{
    public static bool onefingerDrag; //单指拖动平移视野
    public static bool twoFingerDrag; //双指拖动
    public static bool pinch;         //缩放
    public static bool isRotate;      //旋转

    public class SRGlobalDragBegine : SREventComponent, ISRGlobalGestureDragBegine
    {
        public void OnDragBegin(SRVLCustomEventData eventData)
        {
            onefingerDrag = true;
        }
    }

    public class SRGlobalDragMove : SREventComponent, ISRGlobalGestureDragMove
    {
        public void OnDragMove(SRVLCustomEventData pointerEventData)
        {
            if (twoFingerDrag || pinch || isRotate)
                return;
            // Only the upper side is clamped: 35 becomes 20, but -35 passes unchanged. One-finger
            // deltas are written unscaled.
            var xt = pointerEventData.delta.x > 20f ? 20f : pointerEventData.delta.x;
            var yt = pointerEventData.delta.y > 20f ? 20f : pointerEventData.delta.y;
            FreeCameraController.Instance.Dx = xt;
            FreeCameraController.Instance.Dy = yt;

            // The drag is marked as moving a lab object only if the pointer is over an element
            // within the first 0.1 s of accumulated drag time.
            if (FreeCameraController.Instance.IsPointerOverElementObject(pointerEventData.position) && FreeCameraController.Instance.DragTime < 0.1f)
            {
                FreeCameraController.Instance.DragLabObj = true;
            }
            
            // DragTime grows by the frame time on each move event and is reset to 0 when the drag
            // ends.
            FreeCameraController.Instance.DragTime += Time.deltaTime;
        }
    }

    public class SRGlobalDragEnd : SREventComponent, ISRGlobalGestureDragEnd
    {
        public void OnDragEnd(SRVLCustomEventData pointerEventData)
        {
            FreeCameraController.Instance.Dx = 0;
            FreeCameraController.Instance.Dy = 0;
            FreeCameraController.Instance.DragLabObj = false;
            FreeCameraController.Instance.DragTime = 0;
            // Clearing the flag lets pinch, rotation and two-finger moves act again.
            onefingerDrag = false;
        }
    }


    public class SRGlobalPinchBegin : SREventComponent, ISRGlobalGesturePinchBegin
    {
        public void OnPinchBegin(SRVLCustomEventData eventData)
        {
            pinch = true;
        }
    }

    public class SRGlobalPinchMove : SREventComponent, ISRGlobalGesturePinchMove
    {
        public void OnPinchMove(SRVLCustomEventData pointerEventData)
        {
            if (onefingerDrag || twoFingerDrag || isRotate)
                return;
            // A pinch delta of 30 is clamped to 20 and gives Dz 2.
            var d = pointerEventData.fdelta > 20f ? 20f : pointerEventData.fdelta;
            FreeCameraController.Instance.Dz = d * 0.1f;
        }
    }

    public class SRGlobalPinchEnd : SREventComponent, ISRGlobalGesturePinchEnd
    {
        public void OnPinchEnd(SRVLCustomEventData pointerEventData)
        {
            // Zeroing Dz stops the zoom when the pinch ends.
            FreeCameraController.Instance.Dz = 0;
            pinch = false;
        }
    }


    public class SRGlobalRotationBegin : SREventComponent, ISRGlobalGestureRotationBegin
    {
        public void OnRotationBegin(SRVLCustomEventData eventData)
        {

            isRotate = true;
        }
    }

    public class SRGlobalRotationMove : SREventComponent, ISRGlobalGestureRotationMove
    {
        public void OnRotationMove(SRVLCustomEventData pointerEventData)
        {
            if (onefingerDrag || twoFingerDrag || pinch)
                return;
            var d = pointerEventData.fdelta > 20f ? 20f : pointerEventData.fdelta;
            // Rotation shares Dx with the drags: a clamped 20 gives 0.4.
            FreeCameraController.Instance.Dx = d * 0.02f;
        }
    }

    public class SRGlobalRotationEnd : SREventComponent, ISRGlobalGestureRotationEnd
    {
        public void OnRotationEnd(SRVLCustomEventData pointerEventData)
        {
            //防止拖起物体时，触发旋转移动视野
            FreeCameraController.Instance.Dx = 0;
            //让镜头保持惯性旋转
            FreeCameraController.Instance.KeepRotate = true;

            // Clearing the flag lets the drag and pinch handlers act again.
            isRotate = false;
        }
    }


    public class SRGlobalTwoFingerDragBegin : SREventComponent, ISRGlobalTwoFingerDragBegin
    {
        public void OnTwoFingerDragBegin(SRVLCustomEventData eventData)
        {
            twoFingerDrag = true;
        }

    }

    public class SRGlobalTwoFingerDragMove : SREventComponent, ISRGlobalTwoFingerDragMove
    {
        public void OnTwoFingerDragMove(SRVLCustomEventData pointerEventData)
        {
            if (onefingerDrag || isRotate || pinch)
                return;
            var xt = pointerEventData.delta.x > 20f ? 20f : pointerEventData.delta.x;
            var yt = pointerEventData.delta.y > 20f ? 20f : pointerEventData.delta.y;
            // A delta of 15 gives Dx 0.3; two-finger moves are scaled by 0.02, unlike one-finger
            // drags.
            FreeCameraController.Instance.Dx = xt * 0.02f;
            FreeCameraController.Instance.Dy = yt * 0.02f;
        }
    }

    public class SRGlobalTwoFingerDragEnd : SREventComponent, ISRGlobalTwoFingerDragEnd
    {
        public void OnTwoFingerDragEnd(SRVLCustomEventData pointerEventData)
        {
            FreeCameraController.Instance.Dx = 0;
            FreeCameraController.Instance.Dy = 0;
            //让镜头保持惯性平移
            FreeCameraController.Instance.KeepMove = true;
            // Clearing the flag lets the other gestures act again.
            twoFingerDrag = false;
        }
    }
}
