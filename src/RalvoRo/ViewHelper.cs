/*
 * Helpers for scene and UI picking: projecting a target point onto the camera's line of sight
 * through an observed point, and testing whether the pointer is over UI-layer objects through
 * EventSystem raycasts into a shared, reused result list.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

namespace RalvoRo
{
public static class ViewHelper {

	/// <summary>
	/// for UI
	/// 把位置转换到相机平面（镜头坐标系）
	/// </summary>
	/// <param name="camera"></param>
	/// <param name="observePosition"></param>
	/// <param name="dstPosition"></param>
	/// <param name="viewPosition"></param>
	/// <param name="ratio"></param>
	/// <returns></returns>
	public static bool UnifyViewPlane(Camera camera, Vector3 observePosition, Vector3 dstPosition, out Vector3 viewPosition, out float ratio)
	{
        //初始化
		viewPosition = observePosition;
		ratio = 1.0f;


        //从相机出发的向线

		Vector3 relativeObservePos = observePosition - camera.transform.position;
		// Both vectors start at the camera; their dot product is negative when the target lies
		// more than 90 degrees from the observed direction, and the method then returns false with
		// viewPosition at observePosition and ratio 1.
		Vector3 relativeDstPos = dstPosition - camera.transform.position;	

		//夹角	观察的方向和 预测的方向（目标方向）进行比较
		float cosSeta = Vector3.Dot(relativeObservePos, relativeDstPos);

        //目标在观察者的背部
		if(cosSeta < 0)
			return false;

        //⭐ Normal:一点在两条线上投影的长度  Normal<1:投影长度小于线的长度，投影到相机平面内，在相机平面外部
		float normal = cosSeta / relativeObservePos.magnitude;
        
        //把观察者的射线转换到相机平面
		viewPosition = 
			camera.transform.position + (normal / relativeObservePos.magnitude) * relativeObservePos;
		// ratio is dot/|a|², the projection scale along the observed ray: camera at origin,
		// observe (0,0,2), target (1,0,4) gives dot 8, |a| 2, ratio 2 and viewPosition (0,0,4).
		ratio = normal / relativeObservePos.magnitude;
		return true;
	}

    /// <summary>
    /// These are shared by both overloads and every call, so they are not safe to use from other
    /// threads or re-entrantly; the UI layer index is resolved once.
    /// </summary>
    private static List<RaycastResult> results = new List<RaycastResult>(8);
    private static PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
    private static int UILayer = LayerMask.NameToLayer("UI");
    /// <summary>
    /// 是否有UI在射线上
    /// </summary>
    /// <param name="exclude">不检测这些UI列表的UI</param>
    /// <returns></returns>
    public static bool IsPointerOverUIObject(List<Transform> exclude)
    {
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        results.Clear();
        if (EventSystem.current)
            EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        bool hasExclude = false;
        // Hits arrive sorted front to back. A UI-layer hit inside an excluded hierarchy sets
        // hasExclude, so the first non-excluded UI hit returns false when an excluded UI element
        // lay in front of it and true otherwise; excluded non-UI hits are ignored.
        for (int i = 0; i < results.Count; i++)
        { 
            if (exclude != null && exclude.Count > 0)
            {
                if (isInList(results[i].gameObject.transform, exclude))
                {
                    if (results[i].gameObject.layer != UILayer)
                        continue;
                    hasExclude = true;
                    continue;
                }
            }
            if (results[i].gameObject.layer == UILayer)
                return !hasExclude;
        }

        return false;
    }

    /// <summary>
    /// True when tran itself or any of its ancestors is in exclude.
    /// </summary>
    private static bool isInList(Transform tran , List<Transform> exclude)
    {
        for(Transform parent = tran ; parent != null ; parent = parent.parent)
        {
            if(exclude.Contains(parent))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 判断是否点击了UI
    /// </summary>
    /// <returns>true:点击了. false:没有</returns>
    public static bool IsPointerOverUIObject(Vector2 screenPoint)
    {
        // Any UI-layer hit at the point counts; without a current EventSystem the list stays empty
        // and the result is false.
        eventDataCurrentPosition.position = screenPoint;
        results.Clear();
        if (EventSystem.current)
            EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        for (int i = 0; i < results.Count; i++)
            if (results[i].gameObject.layer == UILayer)
                return true;

        return false;
    }

}
}
