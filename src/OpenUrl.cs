/*
 * Opens the serialized URL through Unity whenever OpenURL is invoked.
 */
using UnityEngine;

public class OpenUrl : MonoBehaviour
{
    [SerializeField]
    private string _url;

    public void OpenURL()
    {
        Application.OpenURL(_url);
    }
}
