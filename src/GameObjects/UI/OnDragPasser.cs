/*
 * Forwards NGUI press and drag events from a child to the PageDrag on its grandparent, so touching
 * a tile still scrolls the list. The PageDrag is found on the first event and cached.
 */
using UnityEngine;

public class OnDragPasser : MonoBehaviour {

    private PageDrag parent;

    private void OnPress(bool press) {
        if (!parent) {
            // This relies on PageDrag being exactly two levels up in the hierarchy.
            parent = transform.parent.parent.GetComponent<PageDrag>();
        }
        parent.OnPress(press);
            
    }

    private void OnDrag(Vector2 delta) {
        if (!parent) {
            parent = transform.parent.parent.GetComponent<PageDrag>();
        }
        parent.OnDrag(delta);
    }
}
