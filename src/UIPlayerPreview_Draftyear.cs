using UnityEngine;

/**
 * Add this component to the Label that you want to
 * fill with a custom player's draft year.
 **/
public class UIPlayerPreview_Draftyear : UILabel {
}
