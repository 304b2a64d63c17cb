using UnityEngine;

/**
 * Add this component to the Label that you want to
 * fill with a custom player position.
 **/
public class UIPlayerPreview_Position : UILabel {
}
