/*
 * Slides a dialog between closePosi and openPosi in local space. The move happens at once, or over
 * animationTime seconds in a coroutine. openActiveObjes are shown while the dialog is open. Start
 * places the dialog closed and, when an EscapeManager exists, hooks a toggle to the Escape key.
 * Open shows the extra objects before moving, while Close hides them only after the move ends.
 * While a slide runs, Open and Close both return at once, so every slide finishes before another
 * can start.
 */
using System.Collections;
using UnityEngine;

public class AnimationDialog : MonoBehaviour
{
    [SerializeField]
    Vector3 openPosi;
    [SerializeField]
    Vector3 closePosi;

    [SerializeField]
    GameController gameController;

    Coroutine coroutine;
    /// <summary>
    /// AnimationMove sets this for the whole slide, and it is what blocks Open and Close until the
    /// slide lands.
    /// </summary>
    bool animating;
    [SerializeField]
    GameObject[] openActiveObjes;

    [SerializeField]
    bool animationActive = false;

    [SerializeField]
    float animationTime = 0.5f;
    /// <summary>
    /// Changes only when a move ends, so during an opening slide it still reads false; Escape then
    /// calls Open again, which the animating check ignores.
    /// </summary>
    [HideInInspector]
    public bool open;

    void Start()
    {
        transform.localPosition = closePosi;
        if (EscapeManager.instance)
        {
            // When the dialog is closed, Escape opens it only if no GameController is set or that
            // game has not ended.
            EscapeManager.instance.escapeAction += () =>
            {
                if (open)
                {
                    Close();
                }
                else
                {
                    if (!gameController)
                    {
                        Open();
                        return;
                    }
                    if (!gameController.gameEnd)
                    {
                        Open();
                    }
                }
            };
        }
    }

    public void Open()
    {
        if (animating)
        {
            return;
        }
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }
        for (int i = 0; i < openActiveObjes.Length; i++)
        {
            openActiveObjes[i].gameObject.SetActive(true);
        }
        if (animationActive)
        {
            coroutine = StartCoroutine(AnimationMove(closePosi, openPosi, animationTime, () =>
            {
                open = true;
            }));
        }
        else
        {
            transform.localPosition = openPosi;
            open = true;
        }
    }

    public void Close()
    {
        if (animating)
        {
            return;
        }
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }
        if (animationActive)
        {
            coroutine = StartCoroutine(AnimationMove(openPosi, closePosi, animationTime, () =>
            {
                for (int i = 0; i < openActiveObjes.Length; i++)
                {
                    openActiveObjes[i].gameObject.SetActive(false);
                }
                open = false;
            }));
        }
        else
        {
            for (int i = 0; i < openActiveObjes.Length; i++)
            {
                openActiveObjes[i].gameObject.SetActive(false);
            }
            transform.localPosition = closePosi;
            open = false;
        }
    }

    IEnumerator AnimationMove(Vector3 f, Vector3 to, float timeMax, System.Action finish)
    {
        animating = true;
        var time = 0f;
        while (time < timeMax)
        {
            time += Time.deltaTime;
            // Vector3.Lerp clamps its factor to 0..1: with timeMax 0.5 and 0.2-second frames the
            // factors are 0.4, 0.8, then 1.2 clamped to 1, and the loop ends.
            transform.localPosition = Vector3.Lerp(f, to, time / timeMax);
            yield return null;
        }
        transform.localPosition = to;
        animating = false;
        if (finish != null) { finish(); }
    }
}
