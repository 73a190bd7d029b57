/*
 * Equips its GameObject with gesture handler components when it wakes. There is one component for
 * each begin, move and end phase of four gestures: drag, pinch, rotation and two-finger drag.
 */
using UnityEngine;

/// <summary>
/// Attaches SRFingerGestureHandler's twelve gesture handlers to its GameObject when it wakes, so
/// the SR device's gestures reach FreeCameraController.
/// </summary>
public class SREventObjManager : MonoBehaviour
{
    /// <summary>
    /// Because this runs in Awake, the handlers are attached before Start is called on this
    /// object's components.
    /// </summary>
    void Awake()
    {
        // The calls come in begin, move, end triples, with one triple for each gesture.
        gameObject.AddComponent<SRFingerGestureHandler.SRGlobalDragBegine>();
        gameObject.AddComponent<SRFingerGestureHandler.SRGlobalDragMove>();
        gameObject.AddComponent<SRFingerGestureHandler.SRGlobalDragEnd>();
        gameObject.AddComponent<SRFingerGestureHandler.SRGlobalPinchBegin>();
        gameObject.AddComponent<SRFingerGestureHandler.SRGlobalPinchMove>();
        gameObject.AddComponent<SRFingerGestureHandler.SRGlobalPinchEnd>();
        gameObject.AddComponent<SRFingerGestureHandler.SRGlobalRotationBegin>();
        gameObject.AddComponent<SRFingerGestureHandler.SRGlobalRotationMove>();
        gameObject.AddComponent<SRFingerGestureHandler.SRGlobalRotationEnd>();
        gameObject.AddComponent<SRFingerGestureHandler.SRGlobalTwoFingerDragBegin>();
        gameObject.AddComponent<SRFingerGestureHandler.SRGlobalTwoFingerDragMove>();
        gameObject.AddComponent<SRFingerGestureHandler.SRGlobalTwoFingerDragEnd>();
    }
}
