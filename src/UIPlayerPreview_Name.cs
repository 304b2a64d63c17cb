using UnityEngine;

/**
 * Add this component to the Label that you want to
 * fill with a custom player name.
 **/
public class UIPlayerPreview_Name : UILabel {
}
