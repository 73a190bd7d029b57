// Stand-in for Unity (UnityEngine.EventSystems and UnityEngine.UI): the event system, the pointer
// event data and handlers, and the graphic raycaster that finds UI objects under a screen point.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        /// <summary>
        /// The enabled event system of the scene, or null.
        /// </summary>
        public static EventSystem current
        {
            get
            {
                foreach (EventSystem eventSystem in FindObjectsOfType<EventSystem>())
                {
                    if (eventSystem.enabled)
                    {
                        return eventSystem;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// What the scene's graphic raycasters find under the point, front to back.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            foreach (UI.GraphicRaycaster raycaster in FindObjectsOfType<UI.GraphicRaycaster>())
            {
                if (raycaster.enabled)
                {
                    Raycast(raycaster.transform, eventData.position, raycastResults);
                }
            }
        }

        // Later siblings and children are drawn over earlier ones and their parent, so they come first.
        static void Raycast(Transform node, Vector2 point, List<RaycastResult> results)
        {
            if (!node.gameObject.activeSelf)
            {
                return;
            }
            for (int i = node.childCount - 1; i >= 0; i--)
            {
                Raycast(node.GetChild(i), point, results);
            }
            UI.Graphic graphic = node.GetComponent<UI.Graphic>();
            if (graphic && graphic.enabled && graphic.screenRect.Contains(point))
            {
                results.Add(new RaycastResult { gameObject = node.gameObject });
            }
        }
    }

    public class PointerEventData
    {
        public enum InputButton
        {
            Left
        }

        public PointerEventData(EventSystem eventSystem)
        {
        }

        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public InputButton button { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class GraphicRaycaster : MonoBehaviour
    {
        protected LayerMask m_BlockingMask = -1;
    }

    /// <summary>
    /// A UI element; screenRect is the stand-in's own: the screen rectangle it covers, in pixels.
    /// </summary>
    public class Graphic : MonoBehaviour
    {
        public Rect screenRect { get; set; }
    }
}
