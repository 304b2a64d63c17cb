/*
 * Pulses an Image's alpha with CrossFadeAlpha. Each cycle snaps to alphaTo and fades to alphaFrom,
 * waits loopDuration, then snaps to alphaFrom and fades back to alphaTo, waits again, and restarts
 * itself through a new coroutine. The Image is fetched on every enable, before autoplay begins.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ImageTweener : MonoBehaviour
{
    private Image image;
    [SerializeField]
    private bool _autoPlay = true;
    [SerializeField]
    private float alphaDuration = 2;
    [SerializeField]
    private float alphaFrom = .5f;
    [SerializeField]
    private float alphaTo = 1f;
    [SerializeField]
    private float loopDuration = 2;

    void OnEnable()
    {
        image = GetComponent<Image>();

        if (_autoPlay)
        {
            AnimateAlpha();
        }
    }

    public void AnimateAlpha()
    {
        StartCoroutine(_AnimateAlpha(alphaFrom, alphaTo, alphaDuration, true, true, loopDuration));
    }

    private IEnumerator _AnimateAlpha(float alphaFrom, float alphaTo, float duration, bool ignoreTimeScale, bool loop, float timeLoop)
    {
        image.canvasRenderer.SetAlpha(alphaTo);
        image.CrossFadeAlpha(alphaFrom, duration, ignoreTimeScale);
        // The pause is timeLoop, not the fade duration; with both at 2 seconds, each fade just
        // completes before the next snap.
        yield return new WaitForSeconds(timeLoop);
        image.canvasRenderer.SetAlpha(alphaFrom);
        image.CrossFadeAlpha(alphaTo, duration, true);
        yield return new WaitForSeconds(timeLoop);
        if (loop)
        {
            AnimateAlpha();
        }
    }
}
