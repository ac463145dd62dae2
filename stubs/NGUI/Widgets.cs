// Stand-in for NGUI's widgets and panels: UIRect, UIWidget, UIBasicSprite, UISprite, UITexture,
// UILabel, UIPanel, with UIAtlas/UISpriteData and UIDrawCall. Nothing is drawn: each keeps what
// the game sets (text, colours, sprite name, fill, atlas, texture, depth, alpha) for the game and
// tests to read back.
using System.Collections.Generic;
using UnityEngine;

/// <summary>What widgets and panels share: an alpha, an anchor and a parent rect.</summary>
public abstract class UIRect : MonoBehaviour
{
	[SerializeField] Transform mAnchorTarget;

	public abstract float alpha { get; set; }

	public bool isAnchored => mAnchorTarget != null;

	/// <summary>The nearest widget or panel above this one.</summary>
	public UIRect parent
	{
		get
		{
			for (Transform t = transform.parent; t != null; t = t.parent)
			{
				UIRect r = t.GetComponent<UIRect>();
				if (r != null) return r;
			}
			return null;
		}
	}

	/// <summary>Anchors the rect to the target; null removes the anchor.</summary>
	public void SetAnchor(Transform t) { mAnchorTarget = t; }
}

public class UIWidget : UIRect
{
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mDepth;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;

	public Color color { get => mColor; set => mColor = value; }
	public override float alpha { get => mColor.a; set => mColor.a = value; }
	public int depth { get => mDepth; set => mDepth = value; }

	/// <summary>The draw call the widget is drawn by: none, as nothing is drawn here.</summary>
	public UIDrawCall drawCall => null;

	internal int heightForLayout => mHeight;
	internal int widthForLayout => mWidth;

	/// <summary>Puts the widget on whole pixels (the art that would size it is absent).</summary>
	public virtual void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
	}
}

public abstract class UIBasicSprite : UIWidget
{
	[SerializeField] protected float mFillAmount = 1f;

	public float fillAmount { get => mFillAmount; set => mFillAmount = Mathf.Clamp01(value); }
}

public class UISprite : UIBasicSprite
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName = "";

	public UIAtlas atlas { get => mAtlas; set => mAtlas = value; }
	public string spriteName { get => mSpriteName; set => mSpriteName = value; }
}

public class UITexture : UIBasicSprite
{
	[SerializeField] Texture mTexture;

	public Texture mainTexture { get => mTexture; set => mTexture = value; }
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	[SerializeField] Color mEffectColor = Color.black;

	public string text { get => mText; set => mText = value ?? ""; }
	public Color effectColor { get => mEffectColor; set => mEffectColor = value; }
}

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth;
	[SerializeField] Vector2 mClipOffset = Vector2.zero;

	public override float alpha { get => mAlpha; set => mAlpha = Mathf.Clamp01(value); }
	public int depth { get => mDepth; set => mDepth = value; }
	public Vector2 clipOffset { get => mClipOffset; set => mClipOffset = value; }
}

/// <summary>One sprite of an atlas.</summary>
[System.Serializable]
public class UISpriteData
{
	public string name = "";
}

/// <summary>An atlas: the list of its sprites (the texture is art, absent here).</summary>
public class UIAtlas : MonoBehaviour
{
	[SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();

	public List<UISpriteData> spriteList { get => mSprites; set => mSprites = value; }
}

/// <summary>A batch of widgets drawn at a render queue.</summary>
public class UIDrawCall : MonoBehaviour
{
	[SerializeField] int mRenderQueue = 3000;

	public int renderQueue { get => mRenderQueue; set => mRenderQueue = value; }
}
