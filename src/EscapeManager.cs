/*
 * Calls every handler added to escapeAction when Escape is pressed, unless a GameMoveController
 * instance reports net play or a finished game. The last EscapeManager to run Awake becomes
 * instance.
 */
using UnityEngine;

public class EscapeManager : MonoBehaviour
{
    public static EscapeManager instance;
    public System.Action escapeAction;

    private void Awake()
    {
        instance = this;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (GameMoveController.Instance != null)
            {
                if (GameMoveController.Instance.netPlay || GameMoveController.Instance.gameEnd)
                {
                    return;
                }
            }
                if (escapeAction != null)
                {
                    escapeAction();
                }
        }
    }
}
