/*
 * Close turns on the close effect, then hides this object.
 */
using UnityEngine;

public class DenUseingBG : MonoBehaviour
{
    [SerializeField]
    private GameObject closeEffect;

    public void Close()
    {
        closeEffect.SetActive(true);
        this.gameObject.SetActive(false);
    }
}
