/*
 * Back navigation. Tap finds the UIPage three or four levels up, then, at its first direct child
 * that has a ScrollRect, shows either the remembered previous sub-page or that scroll child, and
 * hides this button's grandparent.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class UIBackButton : MonoBehaviour
{
    private GameObject previousSubPage;

    public GameObject PreviousSubPage
    {
        get { return previousSubPage; }
        set { previousSubPage = value; }
    }

    public void Tap()
    {
        // Looks for the page on the great-grandparent first and then one level higher, so the
        // button works at either nesting depth.
        UIPage uiPage = transform.parent.parent.parent.GetComponent<UIPage>();
        if (!uiPage)
        {
            uiPage = transform.parent.parent.parent.parent.GetComponent<UIPage>();
        }

        foreach (Transform t in uiPage.transform)
        {
            if (t.GetComponent<ScrollRect>() != null)
            {
                if (previousSubPage)
                {
                    previousSubPage.gameObject.SetActive(true);
                }
                else
                {
                    t.gameObject.SetActive(true);
                }

                transform.parent.parent.gameObject.SetActive(false);
                // Only the first ScrollRect child is handled.
                break;
            }
        }


    }
}
