// Jobs that rest on the stand-in engine's tweens and lifecycle: MyRoom's helper cut-in, played in two
// phases of position tweens whose ends start the next step, faded out, then handing over to the helper.
using UnityEngine;
using Xunit;

public class EngineJobTests : World
{
	static GameObject Child(GameObject parent, string name, bool active)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	/// <summary>The tween ends the prefab's inspector points at CutInCtrl, wired on the copy: the first legs
	/// start the second phase, the fade's end closes.</summary>
	static CutInCtrl WireAsThePrefabDoes(GameObject cutIn)
	{
		CutInCtrl ctrl = cutIn.GetComponentInChildren<CutInCtrl>();
		EventDelegate.Add(ctrl.twpCharaObj.onFinished, ctrl.moveSecond);
		EventDelegate.Add(ctrl.twpBgObj.onFinished, ctrl.moveBgSecond);
		EventDelegate.Add(ctrl.twaParrent.onFinished, ctrl.destroyObj);
		return ctrl;
	}

	[Fact]
	public void TheHelperCutInSlidesInDriftsFadesAndHandsOverToTheHelper()
	{
		Resources.RegisterPrefab("MyRoom/CutIn/CutIn_1", MyRoomScene.CutInPrefab);
		Resources.RegisterPrefab("MyRoom/HelpChara/HelpChara", () =>
		{
			var go = new GameObject("HelpChara", typeof(TweenPosition));
			Child(go, "ImgChara", true).AddComponent<UISprite>().gameObject.AddComponent<UISpriteAnimation>();
			return go;
		});
		// MyRoom's manager, found by its tag; its own start (sound, cat, food) plays no part here
		var goScene = new GameObject("SceneManager") { tag = "SceneManager" };
		SM_MyRoom room = goScene.AddComponent<SM_MyRoom>();
		room.enabled = false;
		room.goMiddleObj = new GameObject("Middle");
		room.goBottomObj = new GameObject("Bottom");
		room.iHelpCharaNo = 1;

		GameObject cutIn = null;
		room.InstantiateObj("MyRoom/CutIn/CutIn_1", InstPos.Middle, ref cutIn);
		CutInCtrl ctrl = WireAsThePrefabDoes(cutIn);
		Transform chara = ctrl.twpCharaObj.transform, bg = ctrl.twpBgObj.transform;

		// phase one: the character comes in (0.15 s); its end starts the drift, the shadow and the sparkles
		Assert.True(Player.RunUntil(() => ctrl.goShadow.activeSelf, 0.3f));
		Assert.Equal(new Vector3(100f, -40f, 0f), chara.localPosition);
		Assert.True(ctrl.goParticleKira.activeSelf);
		Assert.Equal(-838f, bg.localPosition.x);	// the background waits 0.15 s, then comes in
		Assert.False(ctrl.goSerif.activeSelf);
		Player.Run(0.3f);
		Assert.True(ctrl.goSerif.activeSelf);
		Assert.True(bg.localPosition.x > -82f && bg.localPosition.x < 0f);
		Assert.True(chara.localPosition.x > 100f && chara.localPosition.x < 110f);

		// phase two: the character drifts to 158 over 3 s, and only then does the fade start
		Player.Run(2.5f);
		Assert.False(ctrl.twaParrent.enabled);
		Assert.True(Player.RunUntil(() => ctrl.twaParrent.enabled, 0.5f));
		Assert.Equal(158f, chara.localPosition.x, 3);
		Assert.True(bg.localPosition.x < 125f);

		// the fade's end closes the cut-in and brings the helper in below
		UIPanel panel = cutIn.GetComponent<UIPanel>();
		Assert.True(Player.RunUntil(() => panel.alpha < 0.5f, 0.5f));
		Assert.True(cutIn != null);
		Assert.True(Player.RunUntil(() => cutIn == null, 0.5f));
		GameObject helper = room.goBottomObj.transform.Find("HelpChara(Clone)").gameObject;
		Assert.Equal("atoriMove_1", helper.transform.Find("ImgChara").GetComponent<UISprite>().spriteName);
		Assert.Equal("atoriMove_", helper.transform.Find("ImgChara").GetComponent<UISpriteAnimation>().namePrefix);
		Assert.Empty(Exceptions());
	}
}
