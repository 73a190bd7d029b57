using System;
using System.Collections.Generic;
using RalvoRo;
using SRInputDeviceLib;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the host for each test: a new scene, the input released, and the lab scene as the
/// example builds it.
/// </summary>
public abstract class LabSceneTest
{
    protected FreeCameraController controller;
    protected Camera camera;

    protected LabSceneTest()
    {
        Host.Clear();
        for (int button = 0; button < 3; button++)
        {
            Input.SetMouseButton(button, false);
        }
        Input.mousePosition = new Vector3(640, 360, 0);
        Host.Frame();
        FreeCameraController.Instance = null;
        SRVLInputManager.touchSupported = false;
        SRVLInputManager.touchCount = 0;
        SRFingerGestureHandler.onefingerDrag = SRFingerGestureHandler.twoFingerDrag = false;
        SRFingerGestureHandler.pinch = SRFingerGestureHandler.isRotate = false;
    }

    /// <summary>
    /// The lab root at the origin with corners (-20, 0, 20) and (20, 0, -20), an event system, and
    /// the camera 10 units from the root pitched 30 degrees.
    /// </summary>
    protected void BuildLab()
    {
        GameObject lab = new GameObject("NodeLab");
        NodeLab nodeLab = lab.AddComponent<NodeLab>();
        nodeLab.LeftTrans = new GameObject("LeftTrans").transform;
        nodeLab.LeftTrans.position = new Vector3(-20, 0, 20);
        nodeLab.RightTrans = new GameObject("RightTrans").transform;
        nodeLab.RightTrans.position = new Vector3(20, 0, -20);
        new GameObject("EventSystem").AddComponent<EventSystem>();

        GameObject cameraObject = new GameObject("Camera");
        cameraObject.transform.rotation = Quaternion.Euler(30, 0, 0);
        cameraObject.transform.position = cameraObject.transform.rotation * new Vector3(0, 0, -10);
        camera = cameraObject.AddComponent<Camera>();
        controller = cameraObject.AddComponent<FreeCameraController>();
        controller._scaleCamera = new List<Camera> { camera };
        Host.Frame(30);
    }

    /// <summary>
    /// The point the camera orbits: distance units along its view.
    /// </summary>
    protected Vector3 Pivot
    {
        get { return controller.transform.position + controller.transform.forward * controller.distance; }
    }

    protected void Drag(int button, float dx, float dy, int frames = 10)
    {
        Input.SetMouseButton(button, true);
        for (int i = 0; i < frames; i++)
        {
            Input.SetAxis("Mouse X", dx);
            Input.SetAxis("Mouse Y", dy);
            Host.Frame();
        }
        Input.SetMouseButton(button, false);
        Input.SetAxis("Mouse X", dx);
        Input.SetAxis("Mouse Y", dy);
        Host.Frame();
    }

    /// <summary>
    /// Frames enough for the slow rotation smoothing to reach its target.
    /// </summary>
    protected static void Settle()
    {
        Host.Frame(1200);
    }

    protected static void AssertAngle(float expected, float actual, float tolerance = 0.2f)
    {
        Assert.InRange(Math.Abs(Mathf.Repeat(actual - expected + 180, 360) - 180), 0, tolerance);
    }

    protected static void AssertNear(Vector3 expected, Vector3 actual, float tolerance = 0.05f)
    {
        Assert.InRange(Vector3.Distance(expected, actual), 0, tolerance);
    }
}
