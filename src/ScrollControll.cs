/*
 * Holds a ScrollRect at its top until the user first drags it. Each enable returns it to that
 * waiting state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ScrollControll : MonoBehaviour, IBeginDragHandler {

    ScrollState state;

    // cache 
    ScrollRect scrollRect;

    public enum ScrollState
    {
        Wait,
        BeginDrag,
        EndDrag
    };

    void Awake()
    {
        scrollRect = gameObject.GetComponent<ScrollRect>();
        state = ScrollState.Wait;
    }

    void OnEnable()
    {
        state = ScrollState.Wait;
    }

    /// <summary>
    /// This must be wired to the ScrollRect's value-changed event, since nothing in this class
    /// subscribes it.
    /// </summary>
    public void OnChangedScrollPosition(Vector2 position)
    {
        if (ScrollState.Wait == state)
        {
            // A vertical normalized position of 1 is the top of the content.
            scrollRect.verticalNormalizedPosition = 1;
        }
    }

    public void OnBeginDrag(PointerEventData data)
    {
        state = ScrollState.BeginDrag;
    }
}
