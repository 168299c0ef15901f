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
