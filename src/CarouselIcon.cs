using UnityEngine;

/// <summary>
/// Position marker for one carousel page; the number is the page's zero-based index.
/// </summary>
public class CarouselIcon : MonoBehaviour 
{
	/// <summary>
	/// The carousel number.
	/// </summary>
	private int _carouselNumber;
	public int CarouselNumber
	{
		get { return _carouselNumber; }
	}

	/// <summary>
	/// Sets the carousel number.
	/// </summary>
	/// <param name="carouselNumber">Carousel number.</param>
	public void SetCarouselNumber(int carouselNumber)
	{
		_carouselNumber = carouselNumber;
	}
}
