/*
 * A tab button that fades every image to the active or inactive colour over half a second,
 * ignoring time scale, and reapplies its stored state each time it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class SocialTabButton : TabButton
{
	private void OnEnable()
	{
		SetState (_isActive);
	}

	public override void SetState (bool state)
	{
		base.SetState (state);

		foreach (var image in _images) 
		{
			if (state) {
				image.CrossFadeColor (_activeColor, 0.5f, true, true);
			} else {
				image.CrossFadeColor (_notActiveColor, 0.5f, true, true);
			}
		}
	}
}
