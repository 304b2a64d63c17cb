/*
 * A base tab button with images, sprites, colours and an active flag; SetState only records the
 * flag, and subclasses add the visuals.
 */
using UnityEngine;
using UnityEngine.UI;

public class TabButton : MonoBehaviour 
{
	public Image[] _images;
	public Sprite _activeSprite;
	public Sprite _notActiveSprite;
	public Color _activeColor;
	public Color _notActiveColor;
	public bool _isActive;

	public virtual void SetState(bool state)
	{
		_isActive = state;
	}
}
