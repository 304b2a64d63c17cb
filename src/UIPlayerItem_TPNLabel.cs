using UnityEngine;

/**
 * Add this component to the Label that you want to
 * fill with a player's team, position and number.
 **/
public class UIPlayerItem_TPNLabel : UILabel {
}
