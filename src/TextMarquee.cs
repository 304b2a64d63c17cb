/*
 * Scrolls this object left at _scrollSpeed units per second while enabled, wrapping it from x
 * -2200 back to 1200. Each enable also calls APIManager.Singleton.DisplayMarquee.
 */
using UnityEngine;

public class TextMarquee : MonoBehaviour
{
    [SerializeField]
    private float _scrollSpeed = 50f;
    private bool _startScrolling = true;

    void OnEnable()
    {
        _startScrolling = true;

        APIManager.Singleton.DisplayMarquee();
    }

    void OnDisable()
    {
        _startScrolling = false;
    }

    void Update()
    {
        if (_startScrolling)
        {
            // y is forced to 0 and z dropped each frame.
            transform.localPosition = new Vector3(transform.localPosition.x + -(Time.deltaTime * _scrollSpeed), 0);
            if (transform.localPosition.x <= -2200)
            {
                transform.localPosition = new Vector3(1200, 0);
            }
        }
    }
}
