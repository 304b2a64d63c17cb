using UnityEngine;

/**
 * Add this component to the Label that you want to
 * fill with a custom player weight.
 **/
public class UIPlayerPreview_Weight : UILabel {

}
