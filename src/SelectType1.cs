using UnityEngine;

/// <summary>
/// Pager: shows page nowPage of its pages and hides the others; maxPage is the page count.
/// </summary>
public class SelectType1 : MonoBehaviour
{
    public GameObject[] pages;
    public int nowPage;
    public int maxPage;

    void Update()
    {
        for (int i = 0; i < pages.Length; i++)
            pages[i].SetActive(i == nowPage);
    }
}
