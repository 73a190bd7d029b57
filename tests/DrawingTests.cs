/*
 * Tests a set of lab-scene drawing and viewing components: a ring drawn into a LineRenderer and
 * clipped by a sphere limit, a line cut short by a sphere collider, a light set from a field, a
 * camera view-plane projection, and a drag-turned model viewer. Each test builds its objects on
 * new GameObjects and runs Host.Frame so their start-up runs. It then calls the component and
 * reads back the renderer points, light or transform.
 */
using RalvoRo;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class DrawingTests : LabSceneTest
{
    /// <summary>
    /// Adds a sphere collider of the given radius at center, tagged so the drawing code can find
    /// it; it stays in the scene, so later spheres add to earlier ones.
    /// </summary>
    static GameObject Sphere(Vector3 center, float radius)
    {
        GameObject sphere = new GameObject("Sphere");
        sphere.transform.position = center;
        sphere.tag = "SphereLuoLunZi";
        sphere.AddComponent<SphereCollider>().radius = radius;
        return sphere;
    }

    [Fact]
    public void DrawCircle3DDrawsAClosedRingClippedAtTheLimit()
    {
        GameObject go = new GameObject("Circle");
        LineRenderer line = go.AddComponent<LineRenderer>();
        DrawCircle3D circle = go.AddComponent<DrawCircle3D>();
        Host.Frame();

        circle.DoDraw(new Vector3(1, 2, 3), 0.5f);
        // 201 points means 200 steps with the first point repeated at the end, which is why points
        // 0 and 200 match and the ring closes.
        Assert.Equal(201, line.positionCount);
        for (int i = 0; i < line.positionCount; i++)
        {
            Assert.Equal(0.5f, Vector3.Distance(new Vector3(1, 2, 3), line.GetPosition(i)), 4);
        }
        AssertNear(line.GetPosition(0), line.GetPosition(200), 1e-4f);

        // The ring round (2, 0, 0) enters the limit of 2 round the origin at 120 degrees and stops
        // where it leaves, on the collider's surface.
        GameObject limit = Sphere(Vector3.zero, 2);
        circle.SetLimit(true, limit.transform, 4);
        circle.DoDraw(new Vector3(2, 0, 0), 2);
        // The arc inside the limit runs from 120 to 240 degrees, a third of the 200 steps or about
        // 67 points, hence the range.
        Assert.InRange(line.positionCount, 60, 70);
        for (int i = 0; i < line.positionCount; i++)
        {
            Assert.InRange(line.GetPosition(i).magnitude, 0, 2.001f);
        }
        // At 240 degrees the point is (2 + 2·cos 240°, 2·sin 240°) = (1, −1.732, 0), which lies on
        // the radius-2 limit.
        AssertNear(new Vector3(1, -1.7320508f, 0), line.GetPosition(line.positionCount - 1), 1e-3f);

        // A ring that starts just inside the limit and leaves after one point, toward a smaller
        // sphere at the center: the kept point is dropped and the arc is the hit point alone.
        Sphere(Vector3.zero, 0.5f);
        circle.DoDraw(new Vector3(-1.98f, -2, 0), 2);
        Assert.Equal(1, line.positionCount);
        // The single hit point lies on the 0.5 sphere.
        Assert.Equal(0.5f, line.GetPosition(0).magnitude, 3);

        circle.ClearCircle();
        Assert.Equal(0, line.positionCount);
    }

    [Fact]
    public void DrawLineStopsAtTheSphereOrGoesToItsEnd()
    {
        GameObject go = new GameObject("Line");
        LineRenderer line = go.AddComponent<LineRenderer>();
        DrawLine drawLine = go.AddComponent<DrawLine>();
        Host.Frame();
        GameObject sphere = Sphere(Vector3.zero, 1);

        drawLine.DoDrawLine(Vector3.zero, 0.5f, Vector3.zero);
        Assert.Equal(2, line.positionCount);
        AssertNear(Vector3.zero, line.GetPosition(0), 1e-5f);
        // With the unit sphere present, the end is cut where the ray toward (2, 1, 0) meets it:
        // (2, 1, 0) over √5, about (0.894, 0.447, 0).
        AssertNear(new Vector3(2, 1, 0) / new Vector3(2, 1, 0).magnitude, line.GetPosition(1), 1e-4f);

        Object.Destroy(sphere);
        drawLine.DoDrawLine(Vector3.zero, 0.5f, Vector3.zero);
        // Once the sphere is destroyed, nothing cuts the ray and the end is the full (2, 1, 0).
        AssertNear(new Vector3(2, 1, 0), line.GetPosition(1), 1e-4f);

        drawLine.ClearLine();
        Assert.Equal(0, line.positionCount);
    }

    [Fact]
    public void LightIntensitySetsItsLightOnStart()
    {
        GameObject go = new GameObject("Light");
        Light light = go.AddComponent<Light>();
        go.AddComponent<LightIntensity>().InitIntensity = 3;
        // The field must be set before this frame, since the light takes it at start.
        Host.Frame();

        Assert.Equal(3, light.intensity);
    }

    [Fact]
    public void UnifyViewPlaneProjectsOntoTheObserverRay()
    {
        Camera camera = new GameObject("Camera").AddComponent<Camera>();
        Vector3 view;
        float ratio;

        Assert.True(ViewHelper.UnifyViewPlane(camera, new Vector3(0, 0, 2), new Vector3(1, 0, 4), out view, out ratio));
        // Projecting (1, 0, 4) onto the ray through (0, 0, 2) gives depth 4, twice the first
        // point's 2, so the ratio is 2.
        AssertNear(new Vector3(0, 0, 4), view, 1e-5f);
        Assert.Equal(2, ratio, 5);

        // A second point behind the camera, at z = −3, makes the call fail.
        Assert.False(ViewHelper.UnifyViewPlane(camera, new Vector3(0, 0, 2), new Vector3(0, 0, -3), out view, out ratio));
    }

    [Fact]
    public void ModelSpinsTurnsUnderADragAndGetsItsPitchBack()
    {
        Transform model = new GameObject("Model").transform;
        model.localEulerAngles = new Vector3(0, 90, 0);
        LabObj3DShowDrag viewer = new GameObject("Viewer").AddComponent<LabObj3DShowDrag>();
        viewer.SetModel(model);
        // Eleven frames take the yaw from 90 to 100 with the pitch held at 0.
        Host.Frame(11);
        AssertAngle(0, model.localEulerAngles.x, 1e-3f);
        AssertAngle(100, model.localEulerAngles.y, 1e-3f);

        PointerEventData drag = new PointerEventData(null) { button = PointerEventData.InputButton.Left, delta = new Vector2(10, 10) };
        viewer.OnPointerEnter(drag);
        // While the pointer is over the viewer, five frames add only one degree.
        Host.Frame(5);
        AssertAngle(101, model.localEulerAngles.y, 1e-3f);
        viewer.OnBeginDrag(drag);
        viewer.OnDrag(drag);
        viewer.OnEndDrag(drag);
        Host.Frame();
        // The (10, 10) drag turns the yaw back by 5 degrees and tilts the pitch by 2.4.
        AssertAngle(96, model.localEulerAngles.y, 1e-3f);
        AssertAngle(2.4f, model.localEulerAngles.x, 1e-3f);

        viewer.OnPointerExit(drag);
        // After the pointer leaves, two frames return the pitch to 0 and move the yaw on by one
        // degree.
        Host.Frame(2);
        AssertAngle(0, model.localEulerAngles.x, 1e-3f);
        AssertAngle(97, model.localEulerAngles.y, 1e-3f);
    }
}
