// Stand-in for NGUI's animated parts: UISpriteAnimation (steps a sprite through the atlas
// sprites whose names start with a prefix) and AnimatedAlpha/AnimatedColor (carry the alpha or
// colour an animation sets on them to the widget or panel of the object).
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	[SerializeField] int mFPS = 30;
	[SerializeField] string mPrefix = "";
	[SerializeField] bool mLoop = true;

	UISprite mSprite;
	readonly List<string> mSpriteNames = new List<string>();
	float mDelta;
	int mIndex;
	bool mActive = true;

	public string namePrefix
	{
		get => mPrefix;
		set
		{
			if (mPrefix == value) return;
			mPrefix = value;
			RebuildSpriteList();
		}
	}

	void Start() => RebuildSpriteList();

	void Update()
	{
		if (!mActive || mSpriteNames.Count < 2 || mFPS <= 0) return;
		mDelta += Time.unscaledDeltaTime;
		float rate = 1f / mFPS;
		while (rate < mDelta)
		{
			mDelta -= rate;
			if (++mIndex >= mSpriteNames.Count)
			{
				mIndex = 0;
				mActive = mLoop;
			}
			if (mActive) mSprite.spriteName = mSpriteNames[mIndex];
		}
	}

	/// <summary>Collects, in name order, the sprites of the atlas whose names start with the prefix.</summary>
	void RebuildSpriteList()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mSpriteNames.Clear();
		if (mSprite == null || mSprite.atlas == null) return;
		foreach (UISpriteData sd in mSprite.atlas.spriteList)
			if (string.IsNullOrEmpty(mPrefix) || sd.name.StartsWith(mPrefix)) mSpriteNames.Add(sd.name);
		mSpriteNames.Sort();
	}

	public void Play() => mActive = true;

	/// <summary>Shows the first frame and plays from it.</summary>
	public void ResetToBeginning()
	{
		mActive = true;
		mIndex = 0;
		mDelta = 0f;
		RebuildSpriteList();
		if (mSprite != null && mSpriteNames.Count > 0) mSprite.spriteName = mSpriteNames[0];
	}
}

/// <summary>Gives the widget or panel of the object the alpha set here.</summary>
public class AnimatedAlpha : MonoBehaviour
{
	public float alpha = 1f;

	void LateUpdate()
	{
		UIRect rect = GetComponent<UIRect>();
		if (rect != null) rect.alpha = alpha;
	}
}

/// <summary>Gives the widget of the object the colour set here.</summary>
public class AnimatedColor : MonoBehaviour
{
	public Color color = Color.white;

	void LateUpdate()
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.color = color;
	}
}
