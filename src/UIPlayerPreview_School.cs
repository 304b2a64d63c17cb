using UnityEngine;

/**
 * Add this component to the Label that you want to
 * fill custom player's school.
 **/
public class UIPlayerPreview_School : UILabel {
}
