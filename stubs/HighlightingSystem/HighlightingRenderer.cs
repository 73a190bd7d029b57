// Stand-in for the Highlighting System asset: its renderer, a plain Behaviour that draws nothing.
using UnityEngine;

namespace HighlightingSystem
{
    public class HighlightingRenderer : MonoBehaviour
    {
    }
}
