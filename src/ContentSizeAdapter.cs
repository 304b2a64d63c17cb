/*
 * Sizes a LayoutElement from its RectTransform: sizeDelta is zeroed, then minimum height becomes
 * rect height divided by _sizeOnScreen (600 and 2 give 300) and minimum width the rect width.
 */
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 0649
public class ContentSizeAdapter : MonoBehaviour {

    [SerializeField] private float _sizeOnScreen;
    [SerializeField] private RectTransform _rectTransform;

    public void Refresh() {
        _rectTransform.sizeDelta = new Vector2(0, 0);
        LayoutElement layoutElement = GetComponent<LayoutElement>();
        layoutElement.minHeight = _rectTransform.rect.size.y / _sizeOnScreen;
        layoutElement.minWidth = _rectTransform.rect.size.x;
    }
}
#pragma warning restore 0649
