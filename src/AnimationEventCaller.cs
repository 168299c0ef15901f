/*
 * AnimationEnd invokes end_Event, running whatever handlers were wired to it.
 */
using UnityEngine;
using UnityEngine.Events;

public class AnimationEventCaller : MonoBehaviour
{
    public UnityEvent end_Event;

    public void AnimationEnd()
    {
        end_Event.Invoke();
    }
}
