using UnityEngine;

/// <summary>
/// The texts and markers of the tsume tutorial, stepped on as the user plays.
/// </summary>
public class TutorialTextDialog : MonoBehaviour
{
    public static TutorialTextDialog instance;

    /// <summary>
    /// The step shown.
    /// </summary>
    public int tutorialCount;

    /// <summary>
    /// Moves the marker plus steps on (back when negative).
    /// </summary>
    public void MarkerObjectUpdate(int plus)
    {
        throw new System.NotImplementedException("GAP #6");
    }
}
