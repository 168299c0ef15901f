using UnityEngine;

/// <summary>
/// Waits in a coroutine until the state playing on the animator's layer has run to its end.
/// </summary>
public class WaitForAnimation : CustomYieldInstruction
{
    private readonly Animator animator;
    private readonly int layer;

    public WaitForAnimation(Animator animator, int layer)
    {
        this.animator = animator;
        this.layer = layer;
    }

    public override bool keepWaiting
    {
        get { return animator != null && animator.GetCurrentAnimatorStateInfo(layer).normalizedTime < 1f; }
    }
}
