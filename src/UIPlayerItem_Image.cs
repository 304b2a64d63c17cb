using UnityEngine;

/**
 * Add this component to the Image that you want to
 * fill with a custom player icon.
 **/
public class UIPlayerItem_Image : UIImage {
}
