/*
 * Drives the image material's _AlphaMaxPos from 0 up to 1 over time seconds, then starts again at
 * 0, looping every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlphaGradation : MonoBehaviour
{
    [SerializeField] private Image image;

    private float timer = 0f;
    [SerializeField] private float time = 1f;

    void Update()
    {
        timer += Time.deltaTime;
        if (timer > time)
        {
            timer = time;
        }
        float timerP = timer / time;
        image.material.SetFloat("_AlphaMaxPos", timerP);
        // After 1 has been written, the sweep restarts at 0.
        if (timer >= time)
        {
            timer = 0f;
        }
    }
}
