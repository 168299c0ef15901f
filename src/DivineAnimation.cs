/*
 * Forwards two end callbacks to DivineManager: one starts animation 3, the other opens the item
 * dialog.
 */
using UnityEngine;

public class DivineAnimation : MonoBehaviour
{
    [SerializeField] DivineManager divineManager;

    public void Animation2End()
    {
        divineManager.Animation3Start();
    }
    public void Animation3End()
    {
        divineManager.ItemDialogOpen();
    }
}
