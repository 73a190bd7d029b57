/*
 * Builds a lab root with two corner children, an event system and a camera whose
 * FreeCameraController is given that camera, then drives it through settle, orbit drag, wheel zoom
 * and pan drag. Axis values last one frame, while mouse buttons stay held until set again; Print
 * reads the shared controller field.
 */
using System;
using System.Collections.Generic;
using RalvoRo;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Plays Unity's part for the free camera: builds the lab scene in code through the Unity stand-in,
/// then runs frames with a scripted mouse and prints the camera after each step.
/// </summary>
public static class Program
{
    static FreeCameraController controller;

    public static void Main()
    {
        GameObject lab = new GameObject("NodeLab");
        NodeLab nodeLab = lab.AddComponent<NodeLab>();
        nodeLab.LeftTrans = new GameObject("LeftTrans").transform;
        nodeLab.LeftTrans.SetParent(lab.transform);
        nodeLab.LeftTrans.position = new Vector3(-20, 0, 20);
        nodeLab.RightTrans = new GameObject("RightTrans").transform;
        nodeLab.RightTrans.SetParent(lab.transform);
        nodeLab.RightTrans.position = new Vector3(20, 0, -20);

        new GameObject("EventSystem").AddComponent<EventSystem>();

        GameObject cameraObject = new GameObject("Main Camera");
        cameraObject.transform.rotation = Quaternion.Euler(30, 0, 0);
        // Backs the camera 10 units along its own view direction from the lab root, so it looks at
        // the root; with the root at the origin and a 30 degree pitch, this is about (0, 5,
        // -8.66).
        cameraObject.transform.position = lab.transform.position - cameraObject.transform.rotation * new Vector3(0, 0, 10);
        Camera camera = cameraObject.AddComponent<Camera>();
        controller = cameraObject.AddComponent<FreeCameraController>();
        controller._scaleCamera = new List<Camera> { camera };
        Input.mousePosition = new Vector3(640, 360, 0);

        Host.Frame(30);
        Print("start");

        Drag(1, 2, 0, "right-button drag (orbit)");

        // Only the first of these 60 frames sees this scroll; the rest let the zoom settle.
        Input.SetAxis("Mouse ScrollWheel", 0.1f);
        Host.Frame(60);
        Print("wheel step (zoom)");

        Drag(0, 3, 2, "left-button drag (pan)");
    }

    static void Drag(int button, float dx, float dy, string step)
    {
        Input.SetMouseButton(button, true);
        for (int i = 0; i < 10; i++)
        {
            // Set every frame because each frame clears the axes, while the button stays held.
            Input.SetAxis("Mouse X", dx);
            Input.SetAxis("Mouse Y", dy);
            Host.Frame();
        }
        Input.SetMouseButton(button, false);
        Host.Frame(300);
        Print(step);
    }

    static void Print(string step)
    {
        Transform t = controller.transform;
        Console.WriteLine("{0,-28} position {1}  euler angles {2}  field of view {3:F2}", step, t.position, t.eulerAngles, controller._scaleCamera[0].fieldOfView);
    }
}
