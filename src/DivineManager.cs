using UnityEngine;

/// <summary>
/// The fortune-telling screen; its animation events (DivineAnimation) step it on.
/// </summary>
public class DivineManager : MonoBehaviour
{
    public void Animation3Start()
    {
        throw new System.NotImplementedException("GAP #12");
    }

    /// <summary>
    /// Opens the dialog of the item drawn.
    /// </summary>
    public void ItemDialogOpen()
    {
        throw new System.NotImplementedException("GAP #12");
    }
}
