using UnityEngine;

/// <summary>
/// A timed part of the Densho effect.
/// </summary>
public class TimeRate : MonoBehaviour
{
    /// <summary>
    /// Starts the timing again from the beginning.
    /// </summary>
    public void Reset()
    {
        throw new System.NotImplementedException("GAP #12");
    }
}
