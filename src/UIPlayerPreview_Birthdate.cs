using UnityEngine;

/**
 * Add this component to the Label that you want to
 * fill player's birthdate.
 **/
public class UIPlayerPreview_Birthdate : UILabel {
}
