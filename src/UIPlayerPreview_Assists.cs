using UnityEngine;

/**
 * Add this component to the Label that you want to
 * fill with a custom player's assists.
 **/
public class UIPlayerPreview_Assists : UILabel {
}
