/*
 * Fills a news detail panel from a UINews. Each label or image is found by its marker component
 * type, not by name. Title, date and image are looked for two levels below the panel, and body
 * text three levels below. The panel's layout must keep these depths.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UINewsItemPreview : MonoBehaviour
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

            // Every match is filled, so more than one date or title marker at these depths all get
            // the same value.
            foreach (Transform objT in this.transform)
            {
                foreach (Transform objT2 in objT)
                {
                    if (objT2.GetComponent<UINewsItemPreview_DateLabel>() != null)
                    {
                        UINewsItemPreview_DateLabel uiText =
                            objT2.GetComponent<UINewsItemPreview_DateLabel>();
                        uiText.SetText(data.date);
                    }

                    if (objT2.GetComponent<UINewsItemPreview_TitleLabel>() != null)
                    {
                        UINewsItemPreview_TitleLabel uiText =
                            objT2.GetComponent<UINewsItemPreview_TitleLabel>();
                        uiText.SetText(data.title.ToUpper());
                    }

                    if (objT2.GetComponent<UINewsItemPreview_Image>() != null)
                    {
                        UINewsItemPreview_Image uiImage =
                            objT2.GetComponent<UINewsItemPreview_Image>();
                        // A new sprite is built from the Resources texture each time Data is set.
                        // The 500x300 area means the texture must be at least that size.
                        uiImage.SetImage(Sprite.Create(
                            Resources.Load("NewsImages/" + data.image_number) as Texture2D,
                            new Rect(0.0f, 0.0f, 500, 300), new Vector2(0.5f, 0.5f), 500));
                    }

                    foreach (Transform objT3 in objT2)
                    {
                        if (objT3.GetComponent<UINewsItemPreview_TextLabel>() != null)
                        {
                            UINewsItemPreview_TextLabel uiText =
                                objT3.GetComponent<UINewsItemPreview_TextLabel>();
                            uiText.SetText(data.text);
                        }
                    }
                }
            }
        }
    }
    #endregion
}
