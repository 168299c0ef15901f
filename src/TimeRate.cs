using UnityEngine;

/// <summary>
/// A timed part of the Densho effect: the material's _Rate runs from 0 to 1 over time seconds.
/// </summary>
public class TimeRate : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer spriteRenderer;

    [SerializeField]
    private float time = 1f;

    private float timer;

    void Update()
    {
        timer = Mathf.Min(timer + Time.deltaTime, time);
        spriteRenderer.material.SetFloat("_Rate", timer / time);
    }

    /// <summary>
    /// Starts the timing again from the beginning.
    /// </summary>
    public void Reset()
    {
        timer = 0f;
    }
}
