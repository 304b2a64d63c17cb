/*
 * An empty subclass of UIImage. UINewsItemPreview finds the news image by this type.
 */
using UnityEngine;
using UnityEngine.UI;

public class UINewsItemPreview_Image : UIImage
{
   
}
