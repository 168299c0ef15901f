/*
 * Each frame, writes the seconds counted while enabled into the image material's _Timer; OnEnable
 * never resets the count.
 */
using UnityEngine;
using UnityEngine.UI;

//表示している間だけという点に注意
public class AppearBrush : MonoBehaviour
{
    [SerializeField] private Image image;

    private float timer = 0f;

    void OnEnable()
    {
        image.material.SetFloat("_Timer", timer);
    }

    void Update()
    {
        timer += Time.deltaTime;
        image.material.SetFloat("_Timer", timer);
    }
}
