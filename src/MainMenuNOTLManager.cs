/*
 * Page with no behaviour beyond what UIFantasyPage provides.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuNOTLManager : UIFantasyPage
{
}
