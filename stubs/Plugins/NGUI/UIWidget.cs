// Stands in for NGUI (2.x UI kit, as modified by the game): the widgets UIWidget, UILabel, UISprite,
// UISlicedSprite and UITexture, with UIAtlas, UIFont and UIPanel. Nothing is drawn; they keep their state.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
	public enum E_Direction { Horizontal, Vertical }
	public enum E_Check { No, Yes }

	public Color color = Color.white;
	public Color color01 = Color.white;	// the gradient's other colour, used when BeGradient is Yes
	public E_Check BeGradient = E_Check.No;
	public Pivot pivot = Pivot.Center;
	public int depth;

	public float alpha { get { return color.a; } set { color.a = Mathf.Clamp01(value); } }
	public Transform cachedTransform { get { return transform; } }
	public UIPanel panel { get { return NGUITools.FindInParents<UIPanel>(gameObject); } }
	// Size in local units; the transform's scale gives the size on screen.
	public virtual Vector2 relativeSize { get { return Vector2.one; } }
	// Where the pivot sits in the widget: 0..1 from its left and from its bottom.
	internal Vector2 pivotOffset { get { int p = (int)pivot; return new Vector2(p % 3 * 0.5f, 1f - p / 3 * 0.5f); } }

	// Nothing is drawn, so there is no geometry to rebuild or panel to look up again.
	public void MarkAsChanged() { }
	public void ParentHasChanged() { }

	public virtual void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition, s = transform.localScale;
		transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), p.z);
		transform.localScale = new Vector3(Mathf.Round(s.x), Mathf.Round(s.y), s.z);
	}
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }

	public string text = "";
	public Effect effectStyle;
	public Color effectColor = Color.black;
	public Vector2 effectDistance = Vector2.one;
	public int lineWidth, maxLineCount, maxFontSize;

	// An estimate in font sizes (the transform's scale is the font size): a character is half as wide
	// as it is high; lines wrap at lineWidth pixels; colour codes take no room.
	public override Vector2 relativeSize
	{
		get
		{
			float fontSize = Mathf.Max(1f, transform.localScale.x);
			int perLine = lineWidth > 0 ? Mathf.Max(1, (int)(lineWidth / (fontSize * 0.5f))) : int.MaxValue;
			int lines = 0, widest = 0;
			foreach (string line in Regex.Replace(text ?? "", @"\[([0-9a-fA-F]{6}|-)\]", "").Split('\n'))
			{
				lines += Mathf.Max(1, (line.Length + perLine - 1) / perLine);
				widest = Mathf.Max(widest, Mathf.Min(line.Length, perLine));
			}
			if (maxLineCount > 0) lines = Mathf.Min(lines, maxLineCount);
			return new Vector2(Mathf.Max(1, widest) * 0.5f, lines);
		}
	}
}

public class UISprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled }

	public UIAtlas atlas;
	public string spriteName = "";
	public bool fillCenter = true;
	[SerializeField] Type mType;

	public virtual Type type { get { return mType; } set { mType = value; } }
}

public class UISlicedSprite : UISprite
{
	public override Type type { get { return Type.Sliced; } }
}

public class UITexture : UIWidget
{
	public Texture mainTexture;

	public override void MakePixelPerfect()
	{
		if (mainTexture != null && mainTexture.width > 0) transform.localScale = new Vector3(mainTexture.width, mainTexture.height, 1f);
		base.MakePixelPerfect();
	}
}

public class UIAtlas : MonoBehaviour
{
	[System.Serializable]
	public class Sprite { public string name = ""; }

	public List<Sprite> spriteList = new List<Sprite>();

	public Sprite GetSprite(string name) { return spriteList.Find(s => s.name == name); }
}

public class UIFont : MonoBehaviour
{
	public bool isDynamic;
	public UIFont replacement;
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
	public Vector4 clipRange;	// centre x, y and size x, y of the clipped area, in the panel's space
	public Vector2 clipSoftness;

	public Transform cachedTransform { get { return transform; } }
	// Nothing is drawn, so there is nothing to rebuild.
	public void Refresh() { }
}
