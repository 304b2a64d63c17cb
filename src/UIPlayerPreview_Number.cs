using UnityEngine;

/**
 * Add this component to the Label that you want to
 * fill with a custom player number.
 **/
public class UIPlayerPreview_Number : UILabel {
}
