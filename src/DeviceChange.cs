/*
 * Polls the screen orientation every frame and raises the static event with the new value only
 * when it differs from the last one seen; Start records the initial value, so no event fires for
 * it.
 */
using UnityEngine;
public class DeviceChange : MonoBehaviour
{
    static ScreenOrientation orientation;

    public static event System.Action<ScreenOrientation> OnOrientationChange;

    void Start()
    {
        orientation = Screen.orientation;
    }

    void Update()
    {
        if (orientation != Screen.orientation)
        {
            orientation = Screen.orientation;
            if (OnOrientationChange != null)
            {
                OnOrientationChange(orientation);
            }
        }
    }
}
