/*
 * Serializable data for one news entry. `image_number` picks the texture at Resources path
 * "NewsImages/<number>".
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class UINews
{
    #region Fields
    public string title;
    public string date;
    public string text;
    public int image_number;
    #endregion
}
