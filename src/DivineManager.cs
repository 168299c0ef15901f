using UnityEngine;

/// <summary>
/// The fortune-telling screen; its animation events (DivineAnimation) step it on.
/// </summary>
public class DivineManager : MonoBehaviour
{
    [SerializeField]
    private Animator animator;

    [SerializeField]
    private GameObject itemDialog;

    public void Animation3Start()
    {
        animator.SetTrigger("Animation3");
    }

    /// <summary>
    /// Opens the dialog of the item drawn.
    /// </summary>
    public void ItemDialogOpen()
    {
        itemDialog.SetActive(true);
    }
}
