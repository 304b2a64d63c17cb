using UnityEngine;

/**
 * Add this component to the Label that you want to
 * fill custom player's birthplace.
 **/
public class UIPlayerPreview_Birthplace : UILabel {
}
