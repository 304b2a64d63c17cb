/*
 * Tab button that, after the base TabButton state change, swaps each of its images to the active
 * or inactive sprite and recolors the first child Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class LatestTabButton : TabButton {
    private Text _text;

    public override void SetState(bool state) {
        base.SetState(state);

        // The Text is looked up once; if none is found, only the sprites change on each call.
        if (_text == null) { 
            _text = GetComponentInChildren<Text>();
        }

        foreach (var img in _images) {
            if (state) {
                if (_text != null) {
                    _text.color = _activeColor;
                }
                img.sprite = _activeSprite; 
            }
            else {
                if (_text != null) {
                    _text.color = _notActiveColor;
                }
                img.sprite = _notActiveSprite;
            }
        }
    }
}
