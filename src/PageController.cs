using UnityEngine;

/// <summary>
/// Shows one of its pages at a time.
/// </summary>
public class PageController : MonoBehaviour
{
    [SerializeField]
    private GameObject[] pages = new GameObject[0];

    private int page;

    /// <summary>
    /// The page shown, from 0.
    /// </summary>
    public int GetPage
    {
        get { return page; }
    }

    void Start()
    {
        SetGameObject(pages);
    }

    /// <summary>
    /// Turns move pages on (+1) or back (-1), staying within the pages (the page buttons).
    /// </summary>
    public void PageChange(int move)
    {
        page = Mathf.Clamp(page + move, 0, pages.Length - 1);
        for (int i = 0; i < pages.Length; i++)
        {
            pages[i].SetActive(i == page);
        }
    }

    /// <summary>
    /// Takes pages as the pages and shows the first.
    /// </summary>
    public void SetGameObject(GameObject[] pages)
    {
        this.pages = pages;
        page = 0;
        for (int i = 0; i < pages.Length; i++)
        {
            pages[i].SetActive(i == page);
        }
    }
}
