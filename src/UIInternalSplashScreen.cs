/*
 * Deactivates this splash object _timer seconds after Start, invoking the method by its name.
 */
using UnityEngine;

public class UIInternalSplashScreen : MonoBehaviour
{
    [SerializeField]
    private float _timer = 2f;

    // Use this for initialization
    void Start ()
    {
        Invoke("FadeOutSplashScreen", _timer);
    }
	
    void FadeOutSplashScreen()
    {
        gameObject.SetActive(false);
    }
}
