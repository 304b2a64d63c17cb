using UnityEngine;
using UnityEngine.UI;

public class ContentCarouselManager : MonoBehaviour 
{
	/// <summary>
	/// The image of the active icon.
	/// </summary>
	[SerializeField]
	private Sprite _activeImage = null;

	/// <summary>
	/// The image of the inactive icon.
	/// </summary>
	[SerializeField]
	private Sprite _inActiveImage = null;

	/// <summary>
	/// The icon prefab.
	/// </summary>
	[SerializeField]
	private GameObject _carouselIconPrefab = null;

	/// <summary>
	/// The parent of the icons.
	/// </summary>
	[SerializeField]
	private RectTransform _carouselIconParent = null;

	/// <summary>
	/// Creates the carousel icons. We use this just to set the image position indicator at the top.
	/// </summary>
	/// <param name="count">Count.</param>
	public void CreateCarouselIcons(int count)
	{
		// Adds to any existing icons, so DestroyCarouselIcons should be called first when
		// rebuilding.
		for (int i = 0; i < count; i ++)
		{
			GameObject icon = Instantiate (_carouselIconPrefab);
			icon.transform.SetParent(_carouselIconParent);
			
			//We mark the content of the carousel page by the number order it reflects.
			icon.GetComponent<CarouselIcon>().SetCarouselNumber(i);
			icon.SetActive (true);
		}
	}

	/// <summary>
	/// Destroys the carousel icons.
	/// </summary>
	public void DestroyCarouselIcons()
	{
		// Deferred Destroy keeps childCount steady through the loop, so every icon is reached.
		for (int i = 0; i < _carouselIconParent.childCount; i++)
		{
			GameObject read = _carouselIconParent.GetChild(i).gameObject;
			
			if (read != null)
			{
				Destroy (read);
			}
		}
	}

	/// <summary>
	/// Goes to the icon. Basically this just reflects the nth content page showing.
	/// </summary>
	/// <param name="iconId">Icon identifier.</param>
	public void GoToIcon(int iconId)
	{
		// Icon indices are zero-based child order; an out-of-range iconId leaves every icon
		// inactive.
		for (int i = 0; i < _carouselIconParent.childCount; i ++)
		{
			if (i == iconId)
			{
				_carouselIconParent.GetChild(i).GetComponent<Image>().sprite = _activeImage;
			}
			else
			{
				_carouselIconParent.GetChild(i).GetComponent<Image>().sprite = _inActiveImage;
			}
		}
	}
}
