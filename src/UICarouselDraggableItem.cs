/*
 * Forwards press and release on an item to the carousel, so items drag and snap just as the hinge
 * does.
 */
using UnityEngine;

public class UICarouselDraggableItem : MonoBehaviour
{
	public UICarousel carousel;

	void Start ()
	{
		UIEventListener.Get (gameObject).onPress += OnHingePress;
	}

	void OnHingePress (GameObject sender, bool isPressed)
	{
		carousel.OnHingePress(sender, isPressed);
	}
}
