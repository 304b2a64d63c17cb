/*
 * Flipbook animation for an Image. Each coroutine run shows the next sprite and waits loopDuration
 * seconds; when looping, it then starts a fresh coroutine for the next frame. After the last
 * sprite the index wraps, so the following run shows the first sprite again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ImageTweenAnimation : MonoBehaviour
{
    [SerializeField]
    private Image image;
    [SerializeField]
    private Sprite[] _textures;
    [SerializeField]
    private bool _autoPlay = true;
    [SerializeField]
    private bool _loop = true;
    [SerializeField]
    private float loopDuration = 2;

    /// <summary>
    /// Starts at -1 so the first increment shows sprite 0.
    /// </summary>
    int currentTexture = -1;

    void OnEnable()
    {
        if (_autoPlay)
        {
            AnimateImage();
        }
    }

    public void AnimateImage()
    {
        StartCoroutine(_AnimateImage(loopDuration));
    }

    private IEnumerator _AnimateImage(float delay)
    {
        currentTexture++;
        image.sprite = _textures[currentTexture];
        // With 3 sprites, showing index 2 resets the counter to -1, and the next run shows index
        // 0.
        if (currentTexture >= _textures.Length - 1)
        {
            currentTexture = -1;
        }
        yield return new WaitForSeconds(loopDuration);
        if (_loop)
        {
            AnimateImage();
        }
    }
}
