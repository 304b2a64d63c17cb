/*
 * Fills the news list each time it is enabled and empties it when disabled. It clones HomePage's
 * news item prefab once per entry in NewsList, then scrolls back to the start shortly after.
 */
using UnityEngine;
using UnityEngine.UI;

public class UINewsListing : MonoBehaviour
{
    #region Methods
    private void OnEnable()
    {
        PopulateList();
    }

    private void OnDisable()
    {
        CleanList();
    }

    private void PopulateList()
    {
        // The HomePage is looked up starting from this object's grandparent, so the listing must
        // sit two levels below it.
        HomePage homePage = this.transform.parent.parent.GetComponentInParent<HomePage>();

        // The old items are cleared first, so enabling the list again does not add duplicates.
        CleanList();

        foreach (UINews objT in homePage.MainScripReferece.NewsList)
        {
            UINewsItem newsItem = Instantiate(homePage.NewsItemPrefab);
            newsItem.transform.SetParent(this.transform);
            newsItem.Data = objT;
            newsItem.gameObject.SetActive(true);
        }

        // Calls the method by its name string 0.1 s later, so renaming ResetScrollView stops it
        // without any compile error.
        Invoke("ResetScrollView", 0.1f);
    }

    private void CleanList()
    {
        foreach (Transform objT in this.transform)
        {
            // Only children with a UINewsItem are destroyed, so other children of the listing
            // stay.
            if (objT.GetComponent<UINewsItem>())
            {
                Destroy(objT.gameObject);
            }
        }

        Resources.UnloadUnusedAssets();
    }

    private void ResetScrollView()
    {
        HomePage homePage = this.transform.parent.parent.GetComponentInParent<HomePage>();

        if (homePage != null)
        {
            // Sets the first Scrollbar under HomePage to 1. For a default vertical scroll view,
            // that is the top.
            homePage.GetComponentInChildren<Scrollbar>().value = 1.0f;
        }
    }
    #endregion
}
