/*
 * Writes a string into the required Text component; subclasses may override SetText.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof (Text))]
public class UILabel : MonoBehaviour
{
    public virtual void SetText(string text)
    {
        GetComponent<Text>().text = text;
    }
}
