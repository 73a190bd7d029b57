/*
 * Drives the camera controller through global touch gestures raised by SRGestureDispatcher, with
 * touch support switched on over the built lab scene. The first test lets a frame run after each
 * move so the controller applies it, then checks the pan, the field-of-view change and the orbit.
 * The second reads the controller's Dx, Dy and Dz straight after each event, with no frame
 * between, to show that one active gesture blocks the others and that each end zeroes its own
 * deltas. The gesture flags and touch count are static, and the base constructor resets them
 * before each test.
 */
using SRDevice.VLEventSystems;
using SRInputDeviceLib;
using SRInputEventSystemLib;
using SRInputInteractiveLib;
using UnityEngine;
using Xunit;

public class SRFingerGestureHandlerTests : LabSceneTest
{
    public SRFingerGestureHandlerTests()
    {
        BuildLab();
        SRVLInputManager.touchSupported = true;
    }

    /// <summary>
    /// Drags read delta, while pinch and rotation read their amount from fdelta.
    /// </summary>
    static SRVLCustomEventData Delta(float x, float y, float f = 0)
    {
        return new SRVLCustomEventData { delta = new Vector2(x, y), fdelta = f };
    }

    [Fact]
    public void GesturesPanZoomAndOrbitTheCamera()
    {
        SRVLInputManager.touchCount = 1;
        SRGestureDispatcher.Raise<ISRGlobalGestureDragBegine>(h => h.OnDragBegin(Delta(0, 0)));
        SRGestureDispatcher.Raise<ISRGlobalGestureDragMove>(h => h.OnDragMove(Delta(5, 0)));
        // The frame has to run before the end event, because ending a gesture zeroes the deltas it
        // set.
        Host.Frame();
        SRGestureDispatcher.Raise<ISRGlobalGestureDragEnd>(h => h.OnDragEnd(Delta(0, 0)));
        Host.Frame(20);
        // A drag of +5 on x moves the pivot the other way, to about -0.5.
        Assert.InRange(Pivot.x, -0.6f, -0.45f);

        SRVLInputManager.touchCount = 2;
        SRGestureDispatcher.Raise<ISRGlobalGesturePinchBegin>(h => h.OnPinchBegin(Delta(0, 0)));
        SRGestureDispatcher.Raise<ISRGlobalGesturePinchMove>(h => h.OnPinchMove(Delta(0, 0, 5)));
        Host.Frame();
        SRGestureDispatcher.Raise<ISRGlobalGesturePinchEnd>(h => h.OnPinchEnd(Delta(0, 0)));
        // A pinch amount of 5 narrows the field of view from 60 by 2.1 degrees, checked to three
        // decimals.
        Assert.Equal(60 - 2.1f, camera.fieldOfView, 3);

        SRGestureDispatcher.Raise<ISRGlobalGestureRotationBegin>(h => h.OnRotationBegin(Delta(0, 0)));
        SRGestureDispatcher.Raise<ISRGlobalGestureRotationMove>(h => h.OnRotationMove(Delta(0, 0, 10)));
        Host.Frame();
        SRGestureDispatcher.Raise<ISRGlobalGestureRotationEnd>(h => h.OnRotationEnd(Delta(0, 0)));
        SRGestureDispatcher.Raise<ISRGlobalTwoFingerDragBegin>(h => h.OnTwoFingerDragBegin(Delta(0, 0)));
        SRGestureDispatcher.Raise<ISRGlobalTwoFingerDragMove>(h => h.OnTwoFingerDragMove(Delta(10, 0)));
        Host.Frame();
        SRGestureDispatcher.Raise<ISRGlobalTwoFingerDragEnd>(h => h.OnTwoFingerDragEnd(Delta(0, 0)));
        SRVLInputManager.touchCount = 0;
        // With the touch count back at zero, the settle frames let the orbit smoothing reach its
        // target.
        Settle();

        // The rotation and the two-finger drag each orbit 2.5 degrees.
        AssertAngle(5, controller.transform.eulerAngles.y);
    }

    [Fact]
    public void OneGestureAtATimeAndEachEndClearsItsOwn()
    {
        SRGestureDispatcher.Raise<ISRGlobalGestureDragBegine>(h => h.OnDragBegin(Delta(0, 0)));
        SRGestureDispatcher.Raise<ISRGlobalGesturePinchMove>(h => h.OnPinchMove(Delta(0, 0, 5)));
        SRGestureDispatcher.Raise<ISRGlobalGestureRotationMove>(h => h.OnRotationMove(Delta(0, 0, 5)));
        SRGestureDispatcher.Raise<ISRGlobalTwoFingerDragMove>(h => h.OnTwoFingerDragMove(Delta(5, 5)));
        // While a one-finger drag is active, pinch, rotation and two-finger moves leave all three
        // deltas at zero.
        Assert.Equal(0, controller.Dx);
        Assert.Equal(0, controller.Dy);
        Assert.Equal(0, controller.Dz);

        SRGestureDispatcher.Raise<ISRGlobalGestureDragMove>(h => h.OnDragMove(Delta(30, -30)));
        // A drag of (30, -30) gives a Dx of 20, while Dy keeps the -30.
        Assert.Equal(20, controller.Dx);
        Assert.Equal(-30, controller.Dy);
        SRGestureDispatcher.Raise<ISRGlobalGestureDragEnd>(h => h.OnDragEnd(Delta(0, 0)));
        Assert.False(SRFingerGestureHandler.onefingerDrag);
        Assert.Equal(0, controller.Dx);
        Assert.Equal(0, controller.Dy);

        SRGestureDispatcher.Raise<ISRGlobalGesturePinchBegin>(h => h.OnPinchBegin(Delta(0, 0)));
        // During a pinch, a one-finger drag move is ignored.
        SRGestureDispatcher.Raise<ISRGlobalGestureDragMove>(h => h.OnDragMove(Delta(5, 5)));
        Assert.Equal(0, controller.Dx);
        SRGestureDispatcher.Raise<ISRGlobalGesturePinchMove>(h => h.OnPinchMove(Delta(0, 0, 50)));
        // A pinch amount of 50 becomes a Dz of 2.
        Assert.Equal(2, controller.Dz);
        SRGestureDispatcher.Raise<ISRGlobalGesturePinchEnd>(h => h.OnPinchEnd(Delta(0, 0)));
        Assert.False(SRFingerGestureHandler.pinch);
        Assert.Equal(0, controller.Dz);

        SRGestureDispatcher.Raise<ISRGlobalGestureRotationBegin>(h => h.OnRotationBegin(Delta(0, 0)));
        SRGestureDispatcher.Raise<ISRGlobalGestureRotationMove>(h => h.OnRotationMove(Delta(0, 0, 10)));
        // A rotation amount of 10 becomes a Dx of 0.2.
        Assert.Equal(0.2f, controller.Dx, 5);
        SRGestureDispatcher.Raise<ISRGlobalGestureRotationEnd>(h => h.OnRotationEnd(Delta(0, 0)));
        Assert.False(SRFingerGestureHandler.isRotate);
        Assert.Equal(0, controller.Dx);

        SRGestureDispatcher.Raise<ISRGlobalTwoFingerDragBegin>(h => h.OnTwoFingerDragBegin(Delta(0, 0)));
        SRGestureDispatcher.Raise<ISRGlobalTwoFingerDragMove>(h => h.OnTwoFingerDragMove(Delta(10, 10)));
        // A two-finger drag of (10, 10) sets Dy to 0.2, and its end event zeroes both Dx and Dy.
        Assert.Equal(0.2f, controller.Dy, 5);
        SRGestureDispatcher.Raise<ISRGlobalTwoFingerDragEnd>(h => h.OnTwoFingerDragEnd(Delta(0, 0)));
        Assert.False(SRFingerGestureHandler.twoFingerDrag);
        Assert.Equal(0, controller.Dx);
        Assert.Equal(0, controller.Dy);
    }
}
