/*
 * Swaps a garage tab button's background between active and inactive sprites; Garage calls
 * SetActive on the chosen tab and SetNoActive on the others.
 */
using UnityEngine;
using UnityEngine.UI;

public class GarageButtonStateCtrl : MonoBehaviour
{
    public Sprite activeBg;
    public Sprite activetext;
    public Sprite noActiveBg;
    public Sprite noActivetext;

    public Image bg;
    public Image text;

    void Start()
    {

    }

    public void SetActive()
    {
        this.bg.sprite = this.activeBg; 
    }

    public void SetNoActive()
    {
        this.bg.sprite = this.noActiveBg;
    }

}
