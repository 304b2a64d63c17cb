/*
 * Changes text that contains a lowercase network name into that network's display name before it
 * is shown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UISocialNetworkTitle : UILabel
{
    #region Methods
    public override void SetText(string text)
    {
        // The check is case-sensitive and runs from top to bottom. Once text is replaced, the
        // later checks cannot match, so text with "facebook" and "twitter" becomes "Facebook".
        if (text.Contains("facebook") == true)
        {
            text = "Facebook";
        }

        if (text.Contains("twitter") == true)
        {
            text = "Twitter";
        }

        if (text.Contains("instagram") == true)
        {
            text = "Instagram";
        }

        base.SetText(text);
    }
    #endregion
}
