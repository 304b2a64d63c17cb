/*
 * Shows or hides a loading page through a static instance. When animation is enabled, it also
 * drives a fill-based spinner each frame: while the page is active the image fill grows by _speed
 * per second, and on reaching 1 it resets to 0 and switches to a randomly chosen fill method for
 * the next pass. While the page is hidden, the fill is zeroed so the next showing starts empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    private static Loading _instance;
    [SerializeField]
    private GameObject _loadingPage;
    [SerializeField]
    private Image _loadingImage;
    [SerializeField]
    private bool _useAnimation;
    [SerializeField]
    private float _speed = .25f;

    public static Loading Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        // Only the first Loading to wake becomes the instance; later ones are never returned by
        // Instance.
        if (_instance == null)
        {
            _instance = this;
        }
    }

    public void DisplayOrHideLoading(bool state)
    {
        _loadingPage.SetActive(state);
    }

    void Update()
    {
        if (_useAnimation == false)
        {
            return;
        }

        if (_loadingPage.activeSelf == false && _loadingImage.fillAmount > 0)
        {
            _loadingImage.fillAmount = 0;
        }

        if (_loadingPage.activeSelf)
        {
            if (_loadingImage.fillAmount >= 1)
            {
                _loadingImage.fillAmount = 0;
                var rand = Random.RandomRange(0, 4);
                if (rand == 0)
                {
                    _loadingImage.fillMethod = Image.FillMethod.Horizontal;
                }
                else if (rand == 1)
                {
                    _loadingImage.fillMethod = Image.FillMethod.Radial180;
                }
                else if (rand == 2)
                {
                    _loadingImage.fillMethod = Image.FillMethod.Radial360;
                }
                else if (rand == 3)
                {
                    _loadingImage.fillMethod = Image.FillMethod.Radial90;
                }
                else if (rand == 4)
                {
                    _loadingImage.fillMethod = Image.FillMethod.Vertical;
                }
            }
            // Scaled by frame time, so with _speed 0.25 a full fill takes about four seconds
            // regardless of frame rate.
            _loadingImage.fillAmount += _speed * Time.deltaTime;
        }
    }
}
