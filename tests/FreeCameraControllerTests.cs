/*
 * Drives FreeCameraController through simulated frames in a lab scene built before each test. Each
 * test feeds input with Input.SetAxis, Drag or dispatched messages, advances time with Host.Frame
 * or Settle, then checks the camera's position, angles, pivot, distance and field of view. Some
 * tests switch the input off, through a UI graphic under the pointer or a Dragging message, and
 * expect the camera not to move. The last test checks MsgDispatcher routing on its own.
 */
using System.Collections.Generic;
using System.Reflection;
using RalvoRo;
using RalvoRo.LabEvent;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FreeCameraControllerTests : LabSceneTest
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from a freshly built lab.
    /// </summary>
    public FreeCameraControllerTests()
    {
        BuildLab();
    }

    [Fact]
    public void RightDragOrbitsAndCoastsAfterRelease()
    {
        Drag(1, 2, 0);
        Assert.True(controller.KeepRotate);
        Settle();

        // Ten frames of 10 degrees, then about 90 more while it coasts; the pivot stays put.
        AssertAngle(190, controller.transform.eulerAngles.y, 5);
        // The drag is horizontal only, so the pitch must stay at the starting 30 degrees.
        AssertAngle(30, controller.transform.eulerAngles.x);
        AssertNear(Vector3.zero, Pivot);
        Assert.False(controller.KeepRotate);
    }

    [Fact]
    public void WheelZoomsCoastsAndStaysInsideItsRange()
    {
        // One wheel step of 0.1 from the starting field of view of 60 must drop it to between 59
        // and 59.6 in one frame. It then coasts at least 5 lower over the next 60 frames.
        Input.SetAxis("Mouse ScrollWheel", 0.1f);
        Host.Frame();
        float afterStep = camera.fieldOfView;
        Host.Frame(60);

        Assert.InRange(afterStep, 59, 59.6f);
        Assert.InRange(camera.fieldOfView, 45, afterStep - 5);

        // Thirty full steps in must stop above 25.01 and at most 30. Sixty full steps out must
        // stop between 70 and 79.99, so zoom is held inside a range.
        for (int i = 0; i < 30; i++)
        {
            Input.SetAxis("Mouse ScrollWheel", 1);
            Host.Frame();
        }
        Assert.InRange(camera.fieldOfView, 25.01f, 30);
        for (int i = 0; i < 60; i++)
        {
            Input.SetAxis("Mouse ScrollWheel", -1);
            Host.Frame();
        }
        Assert.InRange(camera.fieldOfView, 70, 79.99f);
    }

    [Fact]
    public void LeftDragPansThePivotInsideTheLabCorners()
    {
        Drag(0, 1, 0);
        float released = Pivot.x;
        Host.Frame(100);

        // 0.1 units a frame while dragged, then it coasts on.
        Assert.InRange(released, -1.2f, -0.9f);
        Assert.InRange(Pivot.x, -2.1f, released - 0.5f);
        AssertAngle(0, controller.transform.eulerAngles.y);

        // A drag far past the room must pin the pivot at the corner (15, 0, -15), so panning is
        // clamped.
        Drag(0, -1000, 1000, 3);
        Host.Frame(100);
        AssertNear(new Vector3(15, 0, -15), Pivot);
    }

    [Fact]
    public void PressOverUiOrOnLabObjectLeavesTheCameraStill()
    {
        // A canvas with a raycaster and a 100 by 100 pixel graphic at (600, 300). Drags must leave
        // the camera still while it is on layer UI, and again after it moves to layer LabObject.
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<GraphicRaycaster>();
        GameObject button = new GameObject("Button");
        button.transform.SetParent(canvas.transform);
        button.layer = LayerMask.NameToLayer("UI");
        button.AddComponent<Graphic>().screenRect = new Rect(600, 300, 100, 100);
        Vector3 position = controller.transform.position;

        Drag(0, 1, 1);
        Drag(1, 2, 0);
        Host.Frame(50);
        AssertNear(position, controller.transform.position, 1e-4f);

        button.layer = LayerMask.NameToLayer("LabObject");
        Drag(0, 1, 1);
        Host.Frame(50);
        AssertNear(position, controller.transform.position, 1e-4f);
    }

    [Fact]
    public void ViewsSetByCodeBringTheCameraWhereTheySay()
    {
        int changed = 0;
        // Counts CameraViewChanged messages on the LabAction channel; the first view change must
        // send at least one.
        MsgDispatcher<object>.Instance.RegisterMsgByChannel(MsgChannel.LabAction, "CameraViewChanged", (name, content) => changed++);

        GameObject lamp = new GameObject("Lamp");
        lamp.transform.position = new Vector3(3, 1, 2);
        lamp.transform.rotation = Quaternion.Euler(40, 60, 0);
        // The pivot goes to the lamp, the distance is 5 and the angles come from the lamp's
        // rotation, pitch 40 and yaw 60.
        controller.LookAtObject(lamp.transform, lamp.transform, 5);
        Settle();
        AssertNear(new Vector3(3, 1, 2), Pivot);
        Assert.Equal(5, controller.distance, 3);
        AssertAngle(40, controller.transform.eulerAngles.x);
        AssertAngle(60, controller.transform.eulerAngles.y);
        Assert.True(changed > 0);

        // Back to the view saved when LookAtObject was called.
        controller.ResetVisualAngle();
        Settle();
        // The saved starting view is pitch 30 and yaw 0 at distance 10 around the origin.
        // Euler(30, 0, 0) turns (0, 0, -10) into about (0, 5, -8.66).
        AssertNear(Quaternion.Euler(30, 0, 0) * new Vector3(0, 0, -10), controller.transform.position);

        // Distance 0: sized by the colliders, 0.2 * ln(10) + 0.8 for a largest side of 10.
        lamp.AddComponent<SphereCollider>().radius = 5;
        controller.LookAtObject(lamp.transform, lamp.transform, 0);
        Host.Frame(30);
        Assert.Equal(0.2f * Mathf.Log(10) + 0.8f, controller.distance, 3);

        // MoveToElement is expected to aim at the LookAtTrans found under GameObjScale under the
        // element. The pivot lands on its world position (5, 0, 5) at distance 4.
        GameObject element = new GameObject("Element");
        GameObject scale = new GameObject("GameObjScale");
        scale.transform.SetParent(element.transform);
        GameObject lookAt = new GameObject("LookAtTrans");
        lookAt.transform.SetParent(scale.transform);
        lookAt.transform.position = new Vector3(5, 0, 5);
        controller.MoveToElement(element.transform, 4);
        Host.Frame(30);
        AssertNear(new Vector3(5, 0, 5), Pivot);
        Assert.Equal(4, controller.distance, 3);

        // The field of view is set to 40 first, so the expected 60 afterwards shows SetVisualAngle
        // resets it.
        camera.fieldOfView = 40;
        controller.SetVisualAngle(new Vector3(1, 0, 1), new Vector3(20, 90, 0), 6);
        Settle();
        AssertNear(new Vector3(1, 0, 1), Pivot);
        AssertAngle(20, controller.transform.eulerAngles.x);
        AssertAngle(90, controller.transform.eulerAngles.y);
        Assert.Equal(60, camera.fieldOfView);

        // Pitch 45 and yaw 180 turn (0, 0, -12) into about (0, 8.49, 8.49). That point is the
        // camera seat at distance 12 from the origin.
        Vector3 seat = Quaternion.Euler(45, 180, 0) * new Vector3(0, 0, -12);
        controller.SetCameraAngle(seat, new Vector3(45, 180, 0), 12, 50);
        Settle();
        AssertNear(seat, controller.transform.position);
        Assert.Equal(50, camera.fieldOfView);

        controller.ResetCameraAngle();
        Settle();
        AssertNear(Quaternion.Euler(30, 0, 0) * new Vector3(0, 0, -10), controller.transform.position);
        Assert.Equal(60, camera.fieldOfView);
    }

#pragma warning disable CS0618
    [Fact]
    public void ObsoleteLookAtFormsToggleAndUseTheirMessage()
    {
        GameObject lamp = new GameObject("Lamp");
        lamp.transform.position = new Vector3(2, 0, 0);
        lamp.transform.rotation = Quaternion.Euler(0, 90, 0);
        camera.fieldOfView = 40;

        // The first call looks at the object from 0.3 units with field of view 60.
        controller.LookAtObject(lamp.transform);
        Host.Frame(30);
        AssertNear(new Vector3(2, 0, 0), Pivot);
        Assert.Equal(0.3f, controller.distance, 3);
        Assert.Equal(60, camera.fieldOfView);

        // The same object again goes back to the lab and the field of view saved on entry.
        controller.LookAtObject(lamp.transform);
        Host.Frame(30);
        AssertNear(Vector3.zero, Pivot);
        Assert.Equal(40, camera.fieldOfView);

        GameObject view = new GameObject("View");
        view.transform.rotation = Quaternion.Euler(0, 45, 0);
        controller.LookAtObject(lamp.transform, lamp.transform, new BestAngleMsg(lamp.transform, view.transform, 3));
        // An argument of 0.5 is expected to give a pitch of 45 degrees. The view's yaw of 45 comes
        // from the BestAngleMsg.
        controller.ChangeCameraXRotation(0.5f);
        Settle();
        AssertNear(new Vector3(2, 0, 0), Pivot);
        Assert.Equal(3, controller.distance, 3);
        AssertAngle(45, controller.transform.eulerAngles.y);
        AssertAngle(45, controller.transform.eulerAngles.x);

        // Clearing the target must bring the pivot back to the origin.
        controller.LookNullObject();
        Host.Frame(30);
        AssertNear(Vector3.zero, Pivot);

        // After ResetCameraAngle a new pair still gives back the field of view set before it.
        controller.ResetCameraAngle();
        Host.Frame(30);
        camera.fieldOfView = 50;
        controller.LookAtObject(lamp.transform);
        controller.LookAtObject(lamp.transform);
        Host.Frame(30);
        Assert.Equal(50, camera.fieldOfView);
    }
#pragma warning restore CS0618

    [Fact]
    public void CameraViewStateMakesLeftDragOrbit()
    {
        // With CameraViewState true, a left drag must orbit around the fixed pivot instead of
        // panning.
        VLabUtil.SendMsgByChannel(MsgChannel.VLModelChannel, "CameraViewState", new LabObjectBoolData { isTrue = true });
        Drag(0, 2, 0);
        Settle();

        AssertNear(Vector3.zero, Pivot);
        Assert.InRange(controller.transform.eulerAngles.y, 100, 300);
    }

    [Fact]
    public void DraggingHoldsTheCameraUntilEndMove()
    {
        Vector3 position = controller.transform.position;
        VLabUtil.SendMsgLabAction("Dragging", new LabObjectActionData { id = "Lamp", type = "BeginMove" });
        Drag(0, 1, 1);
        Host.Frame(50);
        AssertNear(position, controller.transform.position, 1e-4f);

        // A second BeginMove followed by a single EndMove must release the hold, so the moves are
        // not counted in pairs.
        VLabUtil.SendMsgLabAction("Dragging", new LabObjectActionData { id = "Lamp", type = "BeginMove" });
        VLabUtil.SendMsgLabAction("Dragging", new LabObjectActionData { id = "Lamp", type = "EndMove" });
        Drag(0, 1, 1);
        Host.Frame(50);
        Assert.True(Vector3.Distance(position, controller.transform.position) > 0.5f);
    }

    [Fact]
    public void ClampAngleWrapsOneTurnBeforeClamping()
    {
        // ClampAngle is private and static, so it is reached by reflection with arguments (angle,
        // min, max).
        MethodInfo clampAngle = typeof(FreeCameraController).GetMethod("ClampAngle", BindingFlags.NonPublic | BindingFlags.Static);

        Assert.Equal(10f, clampAngle.Invoke(null, new object[] { 370f, -360f, 360f }));
        Assert.Equal(-10f, clampAngle.Invoke(null, new object[] { -370f, -360f, 360f }));
        // Only one turn is removed: 730 becomes 370 and is then clamped to 360. Likewise 370
        // becomes 10 and -370 becomes -10.
        Assert.Equal(360f, clampAngle.Invoke(null, new object[] { 730f, -360f, 360f }));
        Assert.Equal(90f, clampAngle.Invoke(null, new object[] { 100f, 0f, 90f }));
    }

    [Fact]
    public void SliderValueKeepsThePitchBetween1And89Degrees()
    {
        // Values outside the slider's range must still keep the pitch between 1 and 89 degrees.
        controller.SetSliderValue(2);
        Settle();
        AssertAngle(89, controller.transform.eulerAngles.x);

        controller.SetSliderValue(-1);
        Settle();
        AssertAngle(1, controller.transform.eulerAngles.x);
    }

    [Fact]
    public void DispatcherSendsToTheNameAndStarOfItsChannelOnly()
    {
        List<string> heard = new List<string>();
        // The "*" handler hears every name on the UI channel. For "Open", the named handler runs
        // first, and the LabAction "Open" reaches neither handler.
        MsgDispatcher<object>.Instance.RegisterMsgByChannel(MsgChannel.UI, "*", (name, content) => heard.Add("UI*:" + name));
        MsgDispatcher<object>.Instance.RegisterMsgByChannel(MsgChannel.UI, "Open", (name, content) => heard.Add("UI:" + content));

        VLabUtil.SendMsgUI("Open", "panel");
        VLabUtil.SendMsgUI("Close");
        VLabUtil.SendMsgLabAction("Open", "lamp");

        Assert.Equal(new[] { "UI:panel", "UI*:Open", "UI*:Close" }, heard);
    }
}
