/*
 * Shows one user's name, generate_id and avatar. The avatar copy is created under iconParent once
 * and reloaded from the icon string on later calls.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserServerIconItem : MonoBehaviour
{
    [SerializeField]
    private Text nameText;

    [SerializeField]
    private Text idText;

    [SerializeField]
    private GameObject iconParent;

    private AvatarItem avatarItem;
    
    public void Initialize(OnlineDto dto, AvatarItem ai){
        nameText.text = dto.name;
        idText.text = dto.generate_id;
        // The first call creates the avatar copy; every call passes the loaded data to Initialize.
        if (avatarItem == null)
        {
            AvatarData aad = AvatarManager.AvatarLoad(dto.icon, 1);
            AvatarItem ai2 = Instantiate(ai);
            // Assigning transform.parent keeps the world transform, so scale and position are
            // reset in local space right after.
            ai2.transform.parent = iconParent.transform;
            ai2.transform.localScale = ai.transform.localScale * 1f;
            ai2.transform.localPosition = Vector3.zero;
            ai2.gameObject.SetActive(true);
            ai2.Initialize(aad, false, false);
            avatarItem = ai2;
        }
        else
        {
            AvatarData aad = AvatarManager.AvatarLoad(dto.icon, 1);
            // Reuses the cached copy, and the ai argument is not used on this path.
            avatarItem.Initialize(aad, false, false);
        }
    }
}
