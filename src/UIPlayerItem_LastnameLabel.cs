using UnityEngine;

/**
 * Add this component to the Label that you want to
 * fill with a player's lastname.
 **/
public class UIPlayerItem_LastnameLabel : UILabel {
}
