using UnityEngine;

/// <summary>
/// Pager: its pages sit side by side, pageWidth apart, in this object, which slides to show page
/// nowPage. maxPage is the page count.
/// </summary>
public class SelectType1 : MonoBehaviour
{
    public int nowPage;
    public int maxPage;
    public float pageWidth = 800;

    void Update()
    {
        transform.localPosition = new Vector3(-nowPage * pageWidth, 0, 0);
    }
}
