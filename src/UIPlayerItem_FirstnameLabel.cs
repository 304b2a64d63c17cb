using UnityEngine;

/**
 * Add this component to the Label that you want to
 * fill with a player's firstname.
 **/
public class UIPlayerItem_FirstnameLabel : UILabel {
}
