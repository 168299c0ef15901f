/*
 * Drives shader values on the sprite's material. _Rate ramps from 0 to maxRate over moveTime,
 * shaped by the power exponent. Then it either restarts when looping, or holds at maxRate while
 * _FadeOutRate climbs from 0 to 1 over fadeoutTime.
 */
using UnityEngine;

public class DensyouBG : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer spriteRenderer;

    private float moveTimer;
    private float fadeoutTimer;

    [SerializeField]
    private float moveTime = 1f;
    [SerializeField]
    private float power = 1f;
    [SerializeField]
    private bool isLoop = true;
    [SerializeField]
    private float maxRate = 0.8f;
    [SerializeField]
    private float fadeoutTime = 1f;

    void Start()
    {
        spriteRenderer.material.SetFloat("_MaxRate", maxRate);
    }

    void Update()
    {
        if (moveTimer < moveTime)
        {
            moveTimer += Time.deltaTime;
            // Clamping makes the last ramp frame land exactly on maxRate.
            if (moveTimer >= moveTime)
            {
                moveTimer = moveTime;
            }

            // Example: with moveTime 1, maxRate 0.8 and power 2, halfway gives 0.5 * 0.8 = 0.4, so
            // _Rate is 0.16.
            float rate = moveTimer / moveTime;
            rate *= maxRate;
            spriteRenderer.material.SetFloat("_Rate", Mathf.Pow(rate, power));

            // With isLoop and a positive moveTime the timer restarts after each full ramp, so the
            // fade branch is not reached.
            if (isLoop && moveTimer >= moveTime)
            {
                moveTimer = 0f;
            }
        }
        else
        {
            fadeoutTimer += Time.deltaTime;
            if (fadeoutTimer >= fadeoutTime)
            {
                fadeoutTimer = fadeoutTime;
            }

            float fadeRate = fadeoutTimer / fadeoutTime;
            spriteRenderer.material.SetFloat("_Rate", maxRate);
            spriteRenderer.material.SetFloat("_FadeOutRate", fadeRate);
        }
    }
}
