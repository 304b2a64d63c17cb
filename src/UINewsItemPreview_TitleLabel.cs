/*
 * An empty subclass of UILabel. UINewsItemPreview finds the title text by this type.
 */
using UnityEngine;
using UnityEngine.UI;

public class UINewsItemPreview_TitleLabel : UILabel
{
   
}
