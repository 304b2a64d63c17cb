/*
 * A UILabel subtype with no members of its own; Main sets its text.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPageTitle : UILabel {

}
