/*
 * An empty subclass of UILabel. UINewsItemPreview finds the date text by this type.
 */
using UnityEngine;
using UnityEngine.UI;

public class UINewsItemPreview_DateLabel : UILabel
{
   
}
