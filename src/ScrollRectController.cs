/*
 * Eases a RectTransform's x toward a target each time it is called, keeping y as it is.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollRectController : MonoBehaviour
{
	[SerializeField]
	private float speed = 3.0f;

	#region Methods
	public void LerpPosition (RectTransform target, float targetXposition)
	{
		// The lerp factor is frame time times speed. At 60 fps and speed 3 it is 0.05, so each
		// frame covers 5% of the remaining distance. This gives an easing-out slide that depends
		// on frame rate.
		float xPos = Mathf.Lerp (target.localPosition.x, targetXposition, Time.deltaTime * speed);
		Vector2 tPos = new Vector2 (xPos, target.localPosition.y);
		target.localPosition = tPos;
	}
	#endregion
}
