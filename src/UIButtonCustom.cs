/*
 * Invokes action as a click only when the pointer is released less than 20 units from where it
 * went down on this object, so a drag is not treated as a click.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIButtonCustom : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private bool downFlg;
    private const float MAX_DISTANCE = 20f;
    private Vector2 startPosition;
    public Action action;

    public void OnPointerDown(PointerEventData eventData)
    {
        startPosition = eventData.position;
        downFlg = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {

        if (downFlg)
        {
            var distance = Vector2.Distance(startPosition, eventData.position);
            if (distance < MAX_DISTANCE && action != null)
            {
                action();
            }
        }
        // The flag is reset on every release, so a release without a matching press here does
        // nothing.
        downFlg = false;
    }
}
