/*
 * Forwards a pointer-down event to the Target component on the same GameObject.
 */
using UnityEngine.EventSystems;
    
    public class EventPointerDown : EventTrigger
    {
    public override void OnPointerDown(PointerEventData data)
    {
        gameObject.GetComponent<Target>().OnMouseDown();        
    }
    }
