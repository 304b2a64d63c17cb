using UnityEngine;

/**
 * Add this component to the Label that you want to
 * fill with a custom player's points.
 **/
public class UIPlayerPreview_Points : UILabel {
}
