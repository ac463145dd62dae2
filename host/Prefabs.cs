/*
 * The prefabs the game loads from Resources, registered at their paths since the prefab files were
 * not written: here those of the boot and the title's start button; the title's and home's popups
 * (TitleHome.cs), the shop's, bonuses' and early-clear ones (ShopBonus.cs) and the story's
 * (Story.cs) are registered with them; MyRoom's and the gallery's with their scenes (MyRoom.cs,
 * EndingsGallery.cs). Each holds the component the code gets from it and the children and
 * references that component reads; buttons carry the collider a tap needs. Nothing is laid out or drawn.
 */
using UnityEngine;

public static partial class Prefabs
{
	/// <summary>Where the scenes' RayBlock finds the blocker it clones (a prefab the scenes referred to, not one under Resources).</summary>
	public const string RayBlockPanel = "Host/RayBlockPanel";

	public static void Register()
	{
		Resources.RegisterPrefab(RayBlockPanel, Build.RayBlockPanel);
		Resources.RegisterPrefab("Effect/BlackFadeOut_Panel", BlackFadeOut_Panel);
		Resources.RegisterPrefab("PopUpView/PopUp_AssetBundle", PopUp_AssetBundle);
		Resources.RegisterPrefab("PopUpView/PopUp_Text", PopUp_Text);
		Resources.RegisterPrefab("PopUpView/CheckInternetDialog", () => Dialog<CheckInternetDialog>("CheckInternetDialog"));
		Resources.RegisterPrefab("PopUpView/ReturnTitleDialog", () => Dialog<ReturnTitleViewController>("ReturnTitleDialog"));
		RegisterTitleHome();
		RegisterShopBonus();
		RegisterStory();
		RegisterBackgrounds();
	}

	/// <summary>The black panel SceneLoadManager fades in over a scene change: its "Fade" child's TweenAlpha runs as long as the wait.</summary>
	public static GameObject BlackFadeOut_Panel()
	{
		GameObject go = new GameObject("BlackFadeOut_Panel", typeof(UIPanel));
		GameObject fade = Build.Child(go, "Fade");
		fade.AddComponent<UISprite>().alpha = 0f;
		TweenAlpha tween = fade.AddComponent<TweenAlpha>();
		tween.from = 0f;
		tween.to = 1f;
		return go;
	}

	/// <summary>A view that grows in with a TweenScale when shown, hidden until then.</summary>
	static GameObject View(GameObject parent, string path)
	{
		GameObject view = Build.Hidden(parent, path);
		TweenScale tween = view.AddComponent<TweenScale>();
		tween.from = Vector3.zero;
		tween.to = Vector3.one;
		tween.duration = 0.2f;
		return view;
	}

	/// <summary>The asset-bundle popup: the question (its words, download / close), the progress, and the result (play).</summary>
	public static GameObject PopUp_AssetBundle()
	{
		GameObject go = Build.Panel(new GameObject("PopUp_AssetBundle"), Build.PopupDepth);
		Build.Blocker(go, "BackOverRay");
		PopUp_AssetBundle popup = go.AddComponent<PopUp_AssetBundle>();
		popup.mBaseView = View(go, "BaseView");
		Build.Add<UILabel>(popup.mBaseView, "Label_Title").text = "ダウンロード";
		Build.Add<UILabel>(popup.mBaseView, "Label_Info").text = "データをダウンロードしますか？";
		popup.mButtonDownload = Build.Button(popup.mBaseView, "Btn_Download");
		popup.mButtonClose = Build.Button(popup.mBaseView, "Btn_Close");
		popup.mDownloadingView = View(go, "DownloadingView");
		popup.oProgress_Guage = Build.Add<UISprite>(popup.mDownloadingView, "Progress_Guage");
		popup.oProgress_Text = Build.Add<UILabel>(popup.mDownloadingView, "Progress_Text");
		popup.oProgress_File = Build.Add<UILabel>(popup.mDownloadingView, "Progress_File");
		popup.mResultView = View(go, "ResultView");
		popup.mButtonPlayGame = Build.Button(popup.mResultView, "Btn_PlayGame");
		return go;
	}

	/// <summary>The message popup: title and text, and the four buttons it shows as asked (hidden until then).</summary>
	static GameObject PopUp_Text()
	{
		GameObject go = new GameObject("PopUp_Text", typeof(UIPanel));
		Build.Blocker(go, "BackOverRay");
		PopUp_Text popup = go.AddComponent<PopUp_Text>();
		popup.mBaseView = View(go, "BaseView");
		popup.oLabelTitle = Build.Add<UILabel>(popup.mBaseView, "Label_Title");
		popup.oLabelText = Build.Add<UILabel>(popup.mBaseView, "Label_Text");
		foreach (string name in new[] { "Btn_Close", "Btn_Customize", "Btn_No", "Btn_Yes" })
			Build.Button(popup.mBaseView, "Buttons/" + name).SetActive(false);
		Build.Add<UILabel>(popup.mBaseView, "Buttons/Btn_Customize/Label");
		return go;
	}

	/// <summary>A DialogViewManager dialog: the "Sprite_Popup" that scales in, its texts, and the OK button sending Btn_Yes_Clicked to the dialog.</summary>
	static GameObject Dialog<T>(string name) where T : DialogViewManager
	{
		GameObject go = Build.Panel(new GameObject(name), Build.PopupDepth);
		Build.Blocker(go, "BackOverRay");
		GameObject popup = Build.Child(go, "Sprite_Popup");
		TweenScale tween = popup.AddComponent<TweenScale>();
		tween.from = Vector3.zero;
		tween.to = Vector3.one;
		tween.duration = 0.2f;
		Build.Add<UILabel>(popup, "confirmData/confirm_Title");
		Build.Add<UILabel>(popup, "confirmData/confirm_Info");
		Build.Add<UILabel>(popup, "Attention");
		Build.Button(popup, "Btn_Yes", go, "Btn_Yes_Clicked");
		go.AddComponent<T>();
		return go;
	}
}
