/*
 * Swaps between the mute and unmute icon objects so that exactly one of them is active;
 * SoundManager calls these whenever the mute state is applied.
 */
using UnityEngine;

public class SoundButton : MonoBehaviour
{
    [SerializeField]
    private GameObject _unMuteIcon;
    [SerializeField]
    private GameObject _muteIcon;

    public void MuteIcon()
    {
        _unMuteIcon.SetActive(false);
        _muteIcon.SetActive(true);
    }

    public void UnMuteIcon()
    {
        _unMuteIcon.SetActive(true);
        _muteIcon.SetActive(false);
    }
}
