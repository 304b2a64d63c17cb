/*
 * A tappable list entry for one news item. Setting Data writes the uppercase title and the news
 * image into the item's first Text and Image. Tap hands the data to a sibling preview panel and
 * hides the list.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class UINewsItem : MonoBehaviour
{
    #region Fields
    private UINews data = new UINews();
    #endregion

    #region Properties
    public UINews Data
    {
        get
        {
            return data;
        }
        set
        {
            data = value;

            if (GetComponentInChildren<Text>() != null)
            {
                GetComponentInChildren<Text>().text =
                    data.title.ToUpper();
            }

            if (GetComponentInChildren<Image>() != null)
            {
                // Takes a 500x300 area of the loaded texture at 500 pixels per unit, with a
                // centred pivot. The texture must be at least that size.
                GetComponentInChildren<Image>().sprite =
                    Sprite.Create(Resources.Load("NewsImages/" + data.image_number) as Texture2D,
                        new Rect(0.0f, 0.0f, 500, 300), new Vector2(0.5f, 0.5f), 500);
            }
        }
    }
    #endregion

    #region Methods
    private void OnEnable()
    {
    }

    public void Tap()
    {
        // Searches the children of this item's grandparent for the preview panel. The first one
        // found gets the data and is shown, and the list (this item's parent) is hidden.
        foreach (Transform objT in this.transform.parent.parent)
        {
            if (objT.GetComponent<UINewsItemPreview>() != null)
            {
                UINewsItemPreview preview = objT.GetComponent<UINewsItemPreview>();
                preview.Data = this.data;
                preview.gameObject.SetActive(true);
                this.transform.parent.gameObject.SetActive(false);
                break;
            }
        }
    }
    #endregion
}
