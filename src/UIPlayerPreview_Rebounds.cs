using UnityEngine;

/**
 * Add this component to the Label that you want to
 * fill with a custom player's rebounds.
 **/
public class UIPlayerPreview_Rebounds : UILabel {
}
