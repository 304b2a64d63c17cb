/*
 * Sizes this UI RectTransform once at Start from fractions of the screen in pixels. In world mode
 * it spans the full screen width and _height times the screen height; otherwise width, height and
 * local position all scale from the target fractions.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElementSizeAdapter : MonoBehaviour
{
    [SerializeField]
   private float _height;
    [SerializeField]
    private float _targetHeight;
    [SerializeField]
    private float _targetWidth;
    [SerializeField]
    private float _targetPositionX;
    [SerializeField]
    private float _targetPositionY;
    [SerializeField]
    private bool _isWorld = true;

    void Start ()
    {
        var rect = GetComponent<RectTransform>();
        if (_isWorld == true)
        {
            rect.sizeDelta = new Vector2(Screen.width, Screen.height * _height);
        }
        else
        {
            rect.sizeDelta = new Vector2(_targetWidth * Screen.width, _targetHeight * Screen.height);
            // With _targetPositionX 0.25 on a 1080-pixel-wide screen, the local x becomes 270.
            rect.localPosition = new Vector3(_targetPositionX * Screen.width, _targetPositionY * Screen.height, 0);
        }
    }
}
