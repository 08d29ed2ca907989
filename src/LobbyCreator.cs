/*
 * Builds the lobby ring by adding one LobbyItem child per name, taken from the include list or
 * from the atlas sprite list. Each child is wired to the carousel and the camera, and then the
 * carousel is asked to lay the children out.
 */
using UnityEngine;

public class LobbyCreator : MonoBehaviour
{
	public Camera carouselCam;
	public UICarousel carousel;
	public UIAtlas atlas;  
	public LobbyItem prefab;
	public bool useInclude;
	public string[] include;
	public bool doubleItems;

	private void Start()
	{
		CreateItems();
	}

	private void CreateItems()
	{
		int count = useInclude ? include.Length : atlas.spriteList.Count;
		int index = 0;

		if(doubleItems)
			count = count * 2;

		for (int x=0; x < count; x++)
		{
			LobbyItem item = NGUITools.AddChild(gameObject, prefab.gameObject).GetComponent<LobbyItem>();
			item.MCTiltAngle.cam = carouselCam;
			item.MCTiltAngle.carousel = carousel;
			item.MCDraggable.carousel = carousel;

			index = x;
			if(doubleItems)
				index =  useInclude ? x % include.Length : x % atlas.spriteList.Count;

			item.SetSprite(useInclude ? include[index] : atlas.spriteList[index].name);
		}

		if(transform.GetChildCount() > 0)
			RepositionCarousel();
	}

	private void RepositionCarousel()
	{
		carousel.Reposition();
	}
}
