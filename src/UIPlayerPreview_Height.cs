using UnityEngine;

/**
 * Add this component to the Label that you want to
 * fill with a custom player's height.
 **/
public class UIPlayerPreview_Height : UILabel {
}
