using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A button that, held down, calls onLongPress after a moment and then again at each interval.
/// A press that became a long press is not also a click.
/// </summary>
public class ButtonExtention : Button, IPointerDownHandler, IPointerUpHandler
{
    public UnityEvent onLongPress = new UnityEvent();

    [SerializeField]
    private float longPressTime = 0.5f;
    [SerializeField]
    private float repeatTime = 0.1f;

    private bool pressing;
    private bool longPressed;
    private float nextTime;

    public void OnPointerDown(PointerEventData eventData)
    {
        pressing = true;
        longPressed = false;
        nextTime = longPressTime;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        pressing = false;
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        if (!longPressed)
        {
            base.OnPointerClick(eventData);
        }
    }

    private void Update()
    {
        if (!pressing || !interactable)
        {
            return;
        }
        nextTime -= Time.deltaTime;
        if (nextTime <= 0f)
        {
            longPressed = true;
            nextTime += repeatTime;
            onLongPress.Invoke();
        }
    }
}
