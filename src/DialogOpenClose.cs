using UnityEngine;

/// <summary>
/// The dialog frame and filter animations every dialog shares; MainManager hands them in.
/// </summary>
public static class DialogOpenClose
{
    public static Animator dialogFrameOpenAnim;
    public static Animator dialogFrameCloseAnim;
    public static Animator dialogFilterOpenAnim;
    public static Animator dialogFilterCloseAnim;
}
