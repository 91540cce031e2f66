/*
 * Adds a click hook to any object. Get reuses the object's listener or adds one, and a pointer
 * click calls onClick with that object only when a handler is assigned.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 点击监听：Get(go).onClick = 方法
/// </summary>
public class EventTriggerListener : EventTrigger
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }
}
