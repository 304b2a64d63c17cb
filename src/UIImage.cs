/*
 * Sets the sprite of the required Image on this object.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof (Image))]
public class UIImage : MonoBehaviour
{
    public void SetImage(Sprite s)
    {
        GetComponent<Image>().sprite = s;
    }
}
