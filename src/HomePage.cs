/*
 * A UI page that exposes its serialized news item prefab, which UINewsListing clones for each news
 * entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomePage : UIPage
{
    #region Fields
    [SerializeField]
    private UINewsItem newsItemPrefab;
    #endregion

    #region Properties
    public UINewsItem NewsItemPrefab
    {
        get
        {
            return newsItemPrefab;
        }
    }
    #endregion
}
