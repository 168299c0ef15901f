using UnityEngine;

public class TitleReturner : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Lambda is never unsubscribed, so the escape action keeps calling Title after this object
        // is destroyed.
        EscapeManager.instance.escapeAction += () => {
            Title();
        };
    }

    public  void Title()
    {
        // Scene is named by the enum member's text, so the enum name must match the scene name.
        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.Title.ToString());
    }
}
