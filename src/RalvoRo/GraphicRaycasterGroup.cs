/*
 * Makes the GraphicRaycaster's protected blocking layer mask publicly readable and writable, so
 * code can change it at runtime.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace RalvoRo
{
public class GraphicRaycasterGroup : GraphicRaycaster
{

    public LayerMask BlockingMask
    {
        get
        {
            return m_BlockingMask;
        }
        set
        {
            m_BlockingMask = value;
        }
    }

}
}
