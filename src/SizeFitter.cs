/*
 * Sets the minimum width and height of every LayoutElement under this object, including one on the
 * object itself, from this object's rect size divided by configurable factors. Refresh runs on
 * demand, or on enable when _useOnEnabled is set. GetNewElementSize first zeroes sizeDelta so the
 * rect's size comes from its anchors alone, then divides that size on each enabled axis; a
 * disabled axis stays 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class SizeFitter : MonoBehaviour
{
    [System.Serializable]
    public class ElementSize
    {
        public float _sizeX;
        public float _sizeY;
    }

    [SerializeField]
    private float _horCustomDivideBy;
    [SerializeField]
    private bool _useHorizontal;
    [SerializeField]
    private bool _useVertical;
    [SerializeField]
    private bool _useOnEnabled;
    [SerializeField]
    private float _horDivideBy = 2.0f;
    [SerializeField]
    private float _verDivideBy = 2.0f;
    [SerializeField]
    private float _verCustomDivideBy = 30.0f;

    public ElementSize GetNewElementSize()
    {
        var newSize = new ElementSize();

        var rectTrans = GetComponent<RectTransform>();
        rectTrans.sizeDelta = new Vector2(0, 0);

        if (_useVertical)
        {
            newSize._sizeY = rectTrans.rect.size.y / _verDivideBy;
        }

        if (_useHorizontal)
        {
            newSize._sizeX = rectTrans.rect.size.x / _horDivideBy;
        }

        return newSize;
    }

    void OnEnable()
    {
        if (_useOnEnabled)
        {
            Refresh();
        }
    }

    public void Refresh()
    {
        var content = GetComponentsInChildren<LayoutElement>();

        foreach (LayoutElement lay in content)
        {
            // A 400-unit-tall rect with _verDivideBy 2 gives each element a minHeight of 200.
            lay.minHeight = GetNewElementSize()._sizeY;
            lay.minWidth = GetNewElementSize()._sizeX;
        }
    }
}
