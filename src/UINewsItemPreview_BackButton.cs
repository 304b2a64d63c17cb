/*
 * The preview's back button shows the news listing again and hides its own grandparent, the
 * preview panel.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class UINewsItemPreview_BackButton : MonoBehaviour
{
    #region Methods
    public void Tap()
    {
        // Searches the children of its great-grandparent for UINewsListing and stops at the first
        // one. If none is found, nothing is hidden.
        foreach (Transform objT in this.transform.parent.parent.parent)
        {
            if (objT.GetComponent<UINewsListing>() != null)
            {
                objT.gameObject.SetActive(true);
                this.transform.parent.parent.gameObject.SetActive(false);
                break;
            }
        }
    }
    #endregion
}
