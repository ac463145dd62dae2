/*
 * Shows, grants or removes one of four end-flag stars. Play_StarAnimation first saves the star's
 * state into one saved string with a character per star. It then shows the frame only if the
 * true-route check passes, and fills the frames and labels from saved data. A grant plays the open
 * animation on Am_EndFlgStar. A removal plays Am_EndFlgStar_Delete and then the close animation.
 * Every path ends in AmFinish, which runs callbacks and destroys this object.
 */
using UnityEngine;
using System.Reflection;
using System;
using System.Text;



public class EndFlg : ExtendedPrefabScript
{
	/// <summary>
	/// The star number 1 to 4 from the last Play_StarAnimation call, read by Am_EndFlgStar to pick
	/// a ring particle.
	/// </summary>
	private int iPlayNo;

	[SerializeField]
	private string[] StageNameList;


	[SerializeField]
	private Am_EndFlgStar GC_Am_EndFlgStar;



	private void PlayAmDebug(int No)
	{
	}

	public int GetPlayNo {
		get{
			return iPlayNo;
		}
	}



	public void EndFlgDataSet()
	{
		/// <summary>
		/// 0 : 星獲得記録がない 
		/// 1 : 星取った記録がある
		/// </summary>
		string Playing_EndFlg = PPManager.instance.GetString("Playing.EndFlg", string.Empty);

		// "Playing.EndFlg" holds one character per star, where '1' means taken. Each label reads
		// one character at a fixed position in a stage completion string.
		char[] ChapterStory_Android = new char[4];
		// The four completion strings must already be longer than these positions, since an empty
		// or short string throws here.
		ChapterStory_Android [0] = PPManager.instance.GetString (PPKey.Stage_Comp(4), string.Empty) [42];		// 翠流　読破済みかチェック
		ChapterStory_Android [1] = PPManager.instance.GetString (PPKey.Stage_Comp(5), string.Empty) [30];		// 詩歌　読破済みかチェック
		ChapterStory_Android [2] = PPManager.instance.GetString (PPKey.Stage_Comp(7), string.Empty) [23];		// 白音　読破済みかチェック


		ChapterStory_Android [3] = PPManager.instance.GetString (PPKey.Stage_Comp(8), string.Empty) [5];		// 虚空　読破済みかチェック

		// i counts frames from 1, so character 0 drives endflag_frame_1; an empty saved string
		// leaves every frame unchanged.
		for ( int i = 1 ; i <= Playing_EndFlg.Length ; i ++ ) {

			// エンドフラグ用の星の成否は、文字配列から取得する
			bool FlgWork = ( Playing_EndFlg [i - 1].CompareTo ('1') == 0 );


			/// <summary>
			/// 星のフレームのヒエラルキー内の星取得成否判定
			/// trueならクリア記録ありで、各エンドフラグの色あり星を出す
			/// falseで、隠し星
			/// </summary>
			Object_Enable( string.Format("frameS/endflag_frame_{0}/endflag_star", i), FlgWork);
			Object_Enable( string.Format("frameS/endflag_frame_{0}/endflag_star_No", i), !FlgWork);
		}
		// A '2' at the checked position shows that frame's own name from StageNameList; anything
		// else shows entry 0, so the list needs at least five entries.
		TextData_SetLabel ("frameS/endflag_frame_1/Label", ChapterStory_Android [0].CompareTo('2') == 0 ? StageNameList [1]: StageNameList [0]);		// 翠流　舞日[1]　　　不明[0]
		TextData_SetLabel ("frameS/endflag_frame_2/Label", ChapterStory_Android [1].CompareTo('2') == 0 ? StageNameList [2]: StageNameList [0]);		// 詩歌　亜那[2]　　　不明[0]
		TextData_SetLabel ("frameS/endflag_frame_3/Label", ChapterStory_Android [2].CompareTo('2') == 0 ? StageNameList [3]: StageNameList [0]);		// 白音　優美[3]　　　不明[0]
		TextData_SetLabel ("frameS/endflag_frame_4/Label", ChapterStory_Android [3].CompareTo('2') == 0 ? StageNameList [4]: StageNameList [0]);		// 虚空　仲間[4]　　　不明[0]
	}

	public void Play_StarAnimation(int mNo)
	{
		RayBlock.instance.RayBlockActive(true);
		//星を取ったか取っていないか分からないように、正負で制御する
		bool isPlus = 0 < mNo;
		// The sign selects grant or removal and the size selects the star, so callers pass one
		// int.
		int iwork_num = Math.Abs (mNo);
		// For example, -3 gives removal, star 3 and saved index 2, so '0' is written at index 2;
		// "Playing.EndFlg" must already hold at least that many characters.
		int iSetFlgNo = iwork_num - 1;

		/// <summary>
		/// 星の取得記録を保存する・・・・
		/// </summary>
		PPManager.instance.SetStringArrayPrefs ("Playing.EndFlg", iSetFlgNo, (isPlus ? "1" : "0"));


		/// <summary>
		/// 星の発生制限をかける記録になったかどうかチェック！
		/// ↓
		/// 表示されるのかどうかのチェック・・・
		/// 条件を満たしているなら、エンドフラグ開放演出を入れ込んでも良い・・・
		/// 
		/// </summary>
		if (AppManager.instance.CheckEndFlg_Stage8_TrueRoute ()) {

			// The state was saved above even when this check fails and nothing is shown.
			Object_Enable ("frameS", true);
			EndFlgDataSet ();

			// iPlayNo is set only on this path, before the animations that read it.
			iPlayNo = iwork_num;


			if( isPlus ) {

				Object_Enable ("Animation", true);


				// EndFlgDataSet has just shown the new star as taken, so it is hidden again here
				// and the matching animation star fills the frame instead.
				Object_Enable( string.Format("frameS/endflag_frame_{0}/endflag_star", iwork_num), false);
				Object_Enable( string.Format("frameS/endflag_frame_{0}/endflag_star_No", iwork_num), true);

				Object_Enable( "Animation/endflag_star_1", (iwork_num == 1 ? true : false) );
				Object_Enable( "Animation/endflag_star_2", (iwork_num == 2 ? true : false) );
				Object_Enable( "Animation/endflag_star_3", (iwork_num == 3 ? true : false) );
				Object_Enable( "Animation/endflag_star_4", (iwork_num == 4 ? true : false) );
				GC_Am_EndFlgStar.SetAudioData ();
				GC_Am_EndFlgStar.Play_StarAnimation_OpenEndFlg ();
			}
			else {

				// For removal, both the star and the empty placeholder are shown, so the delete
				// animation can fade the star over the placeholder.
				Object_Enable( string.Format("frameS/endflag_frame_{0}/endflag_star", iwork_num), true);
				Object_Enable( string.Format("frameS/endflag_frame_{0}/endflag_star_No", iwork_num), true);
				Am_EndFlgStar_Delete GC_DeleStar = transform.Find( "frameS/endflag_frame_" +iwork_num).GetComponent<Am_EndFlgStar_Delete > ();

				GC_DeleStar.SetAudioData ();

				// The delete animation's finish starts the close animation, whose own finish calls
				// AmFinish.
				GC_DeleStar.Play_StarAnimation (GC_Am_EndFlgStar.Play_StarAnimation_CloseEndFlg);
				GC_DeleStar = null;
			}
		}
		else {
			// With the frame hidden, the effect ends at once, yet callbacks still run and the
			// object is still destroyed.
			Object_Enable ("frameS", false);
			AmFinish ();
		}
	}

	public void AmFinish()
	{
		Debug.Log("[Debug] " + GetType().FullName + " : " + System.Reflection.MethodBase.GetCurrentMethod().Name);

		// Callbacks run before the input block is lifted and the object destroyed, while this
		// object still exists.
		if( Evcallbacks != null)
		{
			Evcallbacks();
		}

		RayBlock.instance.RayBlockActive(false);

		Delete_ALLEvcallbacks();
		Destroy(gameObject);
	}
}
