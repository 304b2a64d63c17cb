using UnityEngine;

/**
 * Add this component to the Image that you want to
 * fill with a custom player team icon.
 **/
public class UIPlayerItem_TeamIcon : UIImage {
}
