using UnityEngine;

/**
 * All players page related in one script.
 **/
public class PlayersPage : UIPage {
}
