// Stand-in for NGUI 2.x (UIWidget, UILabel, UISprite, UISlicedSprite, UITexture, UIAtlas, UIFont); not NGUI.
// Widgets keep their values (text, sprite name, colour, depth...) and draw nothing. Sizes follow NGUI's
// units: a widget covers relativeSize times its transform's localScale, placed by its pivot; a label counts
// one unit per visible character and per line.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public Color color = Color.white;
	public int depth;
	public Pivot pivot = Pivot.Center;
	Material mMaterial;
	Texture mTexture;

	public float alpha { get { return color.a; } set { color.a = value; } }
	public virtual Material material { get { return mMaterial; } set { mMaterial = value; } }
	public virtual Texture mainTexture
	{
		get { Material mat = material; return mTexture != null ? mTexture : mat != null ? mat.mainTexture : null; }
		set { mTexture = value; }
	}
	public virtual Vector2 relativeSize { get { return new Vector2(1f, 1f); } }

	// Where the pivot sits in the widget: x 0 left .. 1 right, y 0 bottom .. 1 top.
	internal Vector2 pivotOffset
	{
		get
		{
			int p = (int)pivot;
			return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
		}
	}

	public virtual void MakePixelPerfect() { }

	void Start() { OnStart(); }
	protected virtual void OnStart() { }
	protected virtual void OnEnable() { }
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }

	static readonly Regex s_Encoding = new Regex(@"\[([0-9A-Fa-f]{6}|-)\]");
	string mText = "";

	public Effect effectStyle = Effect.None;
	public Color effectColor = Color.black;
	public UIFont font { get; set; }

	public string text { get { return mText; } set { mText = value ?? ""; } }

	string[] lines { get { return s_Encoding.Replace(mText, "").Split('\n'); } }

	public override Vector2 relativeSize
	{
		get
		{
			string[] all = lines;
			int width = 0;
			foreach (string line in all) width = Mathf.Max(width, line.Length);
			return new Vector2(width, all.Length);
		}
	}

	// The end of the given line (1 = first), in the space of the label's parent.
	public Vector2 CalculateLineEndPos(int line, bool encoding)
	{
		string[] all = encoding ? lines : mText.Split('\n');
		int index = Mathf.Clamp(line - 1, 0, all.Length - 1);
		Vector3 pos = transform.localPosition, scale = transform.localScale;
		Vector2 po = pivotOffset, size = relativeSize;
		float x = pos.x + (all[index].Length - po.x * size.x) * scale.x;
		float y = pos.y + ((1f - po.y) * size.y - index - 0.5f) * scale.y;
		return new Vector2(x, y);
	}
}

public class UISprite : UIWidget
{
	// A field, so that a sprite on a placeholder gets a (blank) atlas as the scene would give it.
	public UIAtlas atlas;
	public string spriteName = "";
	float mFillAmount = 1f;

	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }

	public override Material material { get { return atlas != null ? atlas.spriteMaterial : base.material; } }

	UIAtlas.Sprite sprite { get { return atlas != null ? atlas.GetSprite(spriteName) : null; } }

	public Rect outerUV
	{
		get
		{
			UIAtlas.Sprite sp = sprite;
			Texture tex = mainTexture;
			if (sp == null) return new Rect(0f, 0f, 1f, 1f);
			if (tex == null || tex.width == 0 || tex.height == 0) return sp.outer;
			return new Rect(sp.outer.x / tex.width, sp.outer.y / tex.height, sp.outer.width / tex.width, sp.outer.height / tex.height);
		}
	}

	public Vector4 border
	{
		get
		{
			UIAtlas.Sprite sp = sprite;
			if (sp == null) return new Vector4(0f, 0f, 0f, 0f);
			return new Vector4(sp.inner.xMin - sp.outer.xMin, sp.inner.yMin - sp.outer.yMin, sp.outer.xMax - sp.inner.xMax, sp.outer.yMax - sp.inner.yMax);
		}
	}

	// Scales the sprite to its size in the atlas, in pixels.
	public override void MakePixelPerfect()
	{
		UIAtlas.Sprite sp = sprite;
		if (sp != null) transform.localScale = new Vector3(sp.outer.width, sp.outer.height, 1f);
	}
}

public class UISlicedSprite : UISprite { }

public class UITexture : UIWidget
{
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);

	public override void MakePixelPerfect()
	{
		Texture tex = mainTexture;
		if (tex != null) transform.localScale = new Vector3(tex.width * uvRect.width, tex.height * uvRect.height, 1f);
	}
}

// An atlas as data: its material and its sprites (none unless given).
public class UIAtlas : MonoBehaviour
{
	public class Sprite
	{
		public string name = "Unity Bug";
		public Rect outer = new Rect(0f, 0f, 1f, 1f);
		public Rect inner = new Rect(0f, 0f, 1f, 1f);
	}

	// A placeholder atlas (blank art) draws with a blank material.
	public Material spriteMaterial = new Material((Shader)null) { mainTexture = new Texture2D(1, 1) };
	public Texture alphaMap;
	public List<Sprite> spriteList = new List<Sprite>();

	public Sprite GetSprite(string name)
	{
		if (!string.IsNullOrEmpty(name))
			foreach (Sprite sp in spriteList) if (sp.name == name) return sp;
		return null;
	}
}

public class UIFont : MonoBehaviour { }
