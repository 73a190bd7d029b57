// Stand-in for the SR touch device's SDK: its touch state and its global gestures. The host (a
// test) sets the touch state and raises the gestures; nothing here reads a device.
using System;
using SRDevice.VLEventSystems;
using UnityEngine;

namespace SRDevice.VLEventSystems
{
    /// <summary>
    /// The base of the scripts that receive the device's gestures.
    /// </summary>
    public class SREventComponent : MonoBehaviour
    {
    }

    public class SRVLCustomEventData
    {
        public Vector2 delta;
        public Vector2 position;
        public float fdelta;
    }
}

namespace SRInputEventSystemLib
{
    public interface ISRGlobalGestureDragBegine { void OnDragBegin(SRVLCustomEventData eventData); }
    public interface ISRGlobalGestureDragMove { void OnDragMove(SRVLCustomEventData eventData); }
    public interface ISRGlobalGestureDragEnd { void OnDragEnd(SRVLCustomEventData eventData); }
    public interface ISRGlobalGesturePinchBegin { void OnPinchBegin(SRVLCustomEventData eventData); }
    public interface ISRGlobalGesturePinchMove { void OnPinchMove(SRVLCustomEventData eventData); }
    public interface ISRGlobalGesturePinchEnd { void OnPinchEnd(SRVLCustomEventData eventData); }
    public interface ISRGlobalGestureRotationBegin { void OnRotationBegin(SRVLCustomEventData eventData); }
    public interface ISRGlobalGestureRotationMove { void OnRotationMove(SRVLCustomEventData eventData); }
    public interface ISRGlobalGestureRotationEnd { void OnRotationEnd(SRVLCustomEventData eventData); }
    public interface ISRGlobalTwoFingerDragBegin { void OnTwoFingerDragBegin(SRVLCustomEventData eventData); }
    public interface ISRGlobalTwoFingerDragMove { void OnTwoFingerDragMove(SRVLCustomEventData eventData); }
    public interface ISRGlobalTwoFingerDragEnd { void OnTwoFingerDragEnd(SRVLCustomEventData eventData); }
}

namespace SRInputDeviceLib
{
    public static class SRVLInputManager
    {
        public static bool touchSupported;
        public static int touchCount;
        public static readonly Touch[] touches = new Touch[10];

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }
    }
}

namespace SRInputInteractiveLib
{
    public static class SRGestureDispatcher
    {
        /// <summary>
        /// Raises a gesture: calls it on every live, enabled SREventComponent that implements T.
        /// </summary>
        public static void Raise<T>(Action<T> gesture) where T : class
        {
            foreach (SREventComponent component in UnityEngine.Object.FindObjectsOfType<SREventComponent>())
            {
                if (component.enabled && component is T)
                {
                    gesture(component as T);
                }
            }
        }
    }
}
