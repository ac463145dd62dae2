/*
 * Shows event stills and item pictures over the talk screen and takes them down again. OpenStill
 * strips a prefix from the image names, loads the base and optional front textures, shrinks the
 * talk tap area and blocks raycasts. chooseAnimation then plays a move animation for still names
 * starting "ml" or "mr" and uses the scroll view otherwise. The StillMain objects and the scroll
 * view each have their own close method that clears textures and unloads unused assets, and
 * StillManager_Finished lifts the raycast block. openFullScreen creates goFullScreenStill, and the
 * scCloseFullScreen coroutine destroys it.
 */
using UnityEngine;
using System.Collections;
using MyLib;

public class StillManager : MonoBehaviour {

	[SerializeField]
	protected UITexture uitImg1Bass;
	[SerializeField]
	protected UITexture uitImg2;
	[SerializeField]
	protected UITexture uitImg3;
	[SerializeField]
	protected UITexture uitImgItem;
	
	[SerializeField]
	private UITexture uitImgScrollBase;
	
	[SerializeField]
	private UITexture uitScrollImg2;

	[SerializeField]
	protected AnimatedAlpha AmAlphaBass;
	[SerializeField]
	protected AnimatedAlpha AmAlphaPlay;
	[SerializeField]
	protected AnimatedAlpha AmAlphaReverse;
	
	[SerializeField]
	private Am_Still amStill;
	
	public GameObject goScrollStill;
	public GameObject goMoveStillBtn;
	public GameObject goFrontBottom;
	
	/// <summary>
	/// Set only while the full-screen view is open; scCloseFullScreen destroys it and sets it back
	/// to null.
	/// </summary>
	private GameObject goFullScreenStill;

	/// <summary>
	/// Found in Start; the tap collider methods use it, so they need Start to have run.
	/// </summary>
	private SM_Game GC_GameManager;

	/// <summary>
	/// スチルのオブジェクトを表示
	/// </summary>
	/// <value>
	/// The still main object active.
	/// </value>
	bool StillMainObjActive
	{
		// Setter only: activates or deactivates the child named "StillMain".
		set {
			this.transform.Find("StillMain").gameObject.SetActive(value);
		}
	}
	
	/*
	 * ゲームマネージャ取得
	 * */
	void Start()
	{
		GC_GameManager = GameObject.Find( "SceneManager" ).GetComponent<SM_Game>();
	}
	
	///<summary>
	///スチル用テクスチャ画像を読み込む
	///</summary>
	public Texture LoadStillImage(string mStillName)
	{
		// Names containing "still" load from the still bundle under "Still/", and any other name
		// loads from the zmitem bundle under "ZmItem/".
		if(mStillName.Contains("still"))	// スチル
			return AbdlManager.Instance.Load_Texture("still", "Still/" + mStillName);	
		
		else							// zmitem ヒロインの感想用
			return AbdlManager.Instance.Load_Texture("zmitem", "ZmItem/" + mStillName);
	}

	/// <summary>
	/// Start values for the fades: the base and front layers at alpha 0 and the reverse layer at 1,
	/// all enabled.
	/// </summary>
	private void AnimatedAlphaInit()
	{
		//---------------------- 処理順番　START ----------------------
		
		// 初期値を入れる事により一瞬スチルが見えるのを防ぐ
		this.amStill.Stop_OpenStill();
		//オブジェクトを表示(非表示処理はAnimationの最後で行う)
		this.StillMainObjActive = true;
		// 処理２　色情報の初期化(ここで白くしないと二重にはならない)
		this.AmAlphaBass.alpha = 0f;
		this.AmAlphaBass.enabled = true;		// 背景
		this.AmAlphaPlay.alpha = 0f;			// 立ち絵
		this.AmAlphaPlay.enabled = true;		// 立ち絵

		//逆アニメーション用
		this.AmAlphaReverse.alpha = 1f;
		this.AmAlphaReverse.enabled = true;	//オープンモーション用
	}
	
	void Img2_AnimatedColor(bool mEnabled)
	{
		// Resetting the tint to white keeps a stopped color animation from leaving a part-way
		// color behind.
		this.transform.Find("StillMain/Play/Img2").GetComponent<AnimatedColor>().enabled = mEnabled;
		this.transform.Find("StillMain/Play/Img2").GetComponent<UITexture>().color = Color.white;
	}

// - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
//  イベントスチル
// - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

	//	-------------------------------------------
	//	スチルを表示する
	//	引数スチルの画像ファイル名（背景,前面）
	//	-------------------------------------------
	public void OpenStill( string mBaseImg, string mImg2 = "" )
	{

		// An empty base name does nothing, leaving the tap area and the raycast block unchanged.
		if( string.IsNullOrEmpty( mBaseImg  ) )
			return;

		initScrollStill ();

		// The unstripped name is kept because the "ml", "mr", "s_" and "still" checks below read
		// it.
		string strContainAnim = mBaseImg;
		mBaseImg = this.makeTextureStill(mBaseImg);

		setTapBoxCollider ();
		RayBlock.instance.RayBlockActive(true);

		// 背景に乗せる絵を入れる
		if( !string.IsNullOrEmpty( mImg2 ) )
		{
			// Move stills put the front image on the StillMain layer and others on the scroll
			// layer; either way the base name loses its last two characters.
			if( strContainAnim.Contains("ml") || strContainAnim.StartsWith("mr") )
			{
				mImg2 = this.makeTextureStill(mImg2);
				// 前面テクスチャのテクスチャ適用
				uitImg2.mainTexture = this.LoadStillImage( mImg2 );
				// テクスチャファイル名から末尾二文字削除（moveアニメーションの文字を削除）
				mBaseImg = mBaseImg.Remove( mBaseImg.Length - 2, 2 );
			}else{

				mImg2 = this.makeTextureStill(mImg2);
				// 前面テクスチャのテクスチャ適用
				uitScrollImg2.mainTexture = this.LoadStillImage( mImg2 );
				// テクスチャファイル名から末尾二文字削除（moveアニメーションの文字を削除）
				mBaseImg = mBaseImg.Remove( mBaseImg.Length - 2, 2 );

			}
		}else{
			uitImg2.mainTexture  = null;
			uitScrollImg2.mainTexture  = null;
		}

		// Move stills load the base into both the StillMain and the scroll textures, while names
		// with "s_" fill only the scroll base; MakePixelPerfect sizes the widget to its texture.
		if (strContainAnim.Contains ("ml") || strContainAnim.StartsWith ("mr")) {
			transform.Find("Block").gameObject.SetActive(true);
			transform.Find ("StillMain").gameObject.SetActive (true);
			uitImg1Bass.mainTexture = this.LoadStillImage (mBaseImg);
			uitImgScrollBase.mainTexture = this.LoadStillImage (mBaseImg);
			uitImgScrollBase.GetComponent<UITexture> ().MakePixelPerfect ();
			
			Debug.Log("OpenStill");
			

		} else if(strContainAnim.Contains ("s_")){
			
			transform.Find ("StillMain").gameObject.SetActive (true);
			uitImgScrollBase.mainTexture = this.LoadStillImage (mBaseImg);
			uitImgScrollBase.GetComponent<UITexture> ().MakePixelPerfect ();

		}

		// mImg2 is already stripped here, so the front image reaches uitImg2 on every path.
		if( !string.IsNullOrEmpty( mImg2 ) )
		{
			uitImg2.mainTexture = this.LoadStillImage( mImg2 );
		}else{
			uitImg2.mainTexture = null;
		}

		uitImg3.mainTexture = null;

		// The scroll view starts hidden; setScrollStill shows it again once its fade state is set.
		goScrollStill.transform.Find ("Scroll View").gameObject.SetActive(false);
		

		chooseAnimation(strContainAnim, mImg2);



	}

	private void initScrollStill(){
		goScrollStill.transform.Find ("Scroll View").gameObject.GetComponent<UIScrollView> ().ResetPosition ();
		goScrollStill.transform.Find ("Scroll View/col_Area").gameObject.GetComponent<TweenAlpha> ().ResetToBeginning ();
	}

	/// <summary>
	/// Still names starting with "ml" or "mr" play the matching move animation with the move button
	/// hidden; other stills get the button and the scroll view; any non-still image gets the scroll
	/// view with its UIScrollView disabled.
	/// </summary>
	private void chooseAnimation(string strContainAnim, string mImg2){
		//付属アニメーションを選択する
		
		if( strContainAnim.Contains ("still") ){
			//moveStill
			if (strContainAnim.StartsWith ("ml")) {
				// clearBugX
				goScrollStill.transform.localPosition = new Vector3(0,206.17f, 0);
				goMoveStillBtn.SetActive(false);
				amStill.Play_OpenStill ("MoveStill");
			}else if (strContainAnim.StartsWith ("mr")) {
				// clearBugX
				goScrollStill.transform.localPosition = new Vector3(0,206.17f, 0);
				goMoveStillBtn.SetActive(false);
				amStill.Play_OpenStill ("MoveStillRight");
			} 			// basicStill
			else {
				goMoveStillBtn.SetActive(true);
				setScrollStill(mImg2);
			}
			
		} else {
			goMoveStillBtn.SetActive(false);
			setScrollStill(mImg2);
			//拡大できないようにしとく
			goScrollStill.transform.Find ("Scroll View").gameObject.GetComponent<UIScrollView> ().enabled = false;
		}

	}

	/// <summary>
	/// Hides StillMain and shows the scroll view; without a front image col_Area fades in through
	/// its tween, and with one it is made opaque at once.
	/// </summary>
	private void setScrollStill(string mImg){
		transform.Find ("StillMain").gameObject.SetActive (false);

		if (string.IsNullOrEmpty (mImg)) {
			goScrollStill.transform.Find ("Scroll View/col_Area").gameObject.GetComponent<TweenAlpha> ().enabled = true;

		} else {
			goScrollStill.transform.Find ("Scroll View/col_Area").gameObject.GetComponent<UIWidget> ().alpha = 1;
			
		}
		

		goScrollStill.transform.Find ("Scroll View").gameObject.SetActive (true);
		
		setTapBoxCollider ();
		amStill.Play_OpenStill ("StillOpen");
		
	}
	
	/// <summary>
	/// Shrinks the tap collider to a 640 by 396.6 band centred at y -373.19; resetTapBoxCollider
	/// restores 640 by 1136 centred at y -16.5.
	/// </summary>
	private void setTapBoxCollider () {
		
		GC_GameManager.goTalkCommon.transform.Find("Tap").GetComponent<BoxCollider>().size = new Vector3 (640, 396.6f, 0);
		GC_GameManager.goTalkCommon.transform.Find("Tap").GetComponent<BoxCollider>().center = new Vector3 (0, -373.19f, 0);	
		
	}
	
	private void resetTapBoxCollider () {
		
		GC_GameManager.goTalkCommon.transform.Find("Tap").GetComponent<BoxCollider>().size = new Vector3 (640, 1136, 0);
		GC_GameManager.goTalkCommon.transform.Find("Tap").GetComponent<BoxCollider>().center = new Vector3 (0, -16.5f, 0);	
		
	}
	
	
	//テクスチャ　ファイル名prefix、suffixチェック
	protected string makeTextureStill(string mBaseImg){
		
		// Prefixes are stripped by first letter: "m" drops three characters and "s" drops two, so
		// "ml_still01" becomes "still01" and "s_still02" becomes "still02".
		if( mBaseImg.StartsWith("m") ){
			mBaseImg = mBaseImg.Remove( 0, 3);
		} else if (mBaseImg.StartsWith("s")) {
			mBaseImg = mBaseImg.Remove( 0, 2);
		}

		return mBaseImg;
	}

	/*
	 * 前面テクスチャを削除しアニメーションで変更する
	 * 引数１　繊維度合いと2番目のスチルの画像ファイル名
	 */
	private void ChangeStill( string mChangeStillName, string strContainAnim )
	{
		// 色情報をクリアにしてから
		this.AmAlphaBass.alpha = 1f;//色判定チェック起動の為、一度1にしてから色判定チェック起動
		this.AmAlphaBass.enabled = false;			// アニメーション起動
		transform.Find("StillMain/Bass").GetComponent<UIWidget>().alpha = 1f;
		// The previous front image moves to uitImg3 and the new one loads into uitImg2;
		// chooseAnimation then runs with no front name, so a scroll still fades col_Area in.
		Img2_AnimatedColor(false);

		// 次の画像を一時テクスチャに入れる
		this.uitImg3.mainTexture = this.uitImg2.mainTexture;
		// 前面テクスチャの画像を削除
		this.uitImg2.mainTexture = null;
		// 変更したい前面テクスチャのテクスチャ適用
		this.uitImg2.mainTexture = this.LoadStillImage( mChangeStillName );

		// アニメーションスタート
		chooseAnimation (strContainAnim, string.Empty);

	}

	/*
	 * 終了アニメーションが終わった後呼び出し
	 */
	public void StillManager_Finished()
	{
		// Lifts the raycast block that OpenStill turned on.
		RayBlock.instance.RayBlockActive(false);//スチル終了後にレイキャストブロックを解除する。
	}

	/// <summary>
	/// スチルを停止させる
	/// </summary>
	public void closeStill()
	{
		// Clears and unloads the StillMain textures; unlike closeScrollStill, it leaves the scroll
		// textures and the tap collider as they are.
		transform.Find ("Block").gameObject.SetActive (false);
		
		amStill.Stop_OpenStill ();
		// スチルオブジェクトを非アクティブ
		StillMainObjActive = false;
		// ここで画像を完全に削除する
		uitImg1Bass.mainTexture = null;
		uitImg2.mainTexture = null;
		uitImg3.mainTexture = null;
		uitImgItem.mainTexture = null;
		
		Resources.UnloadUnusedAssets ();
	}

	public void closeScrollStill(){
		transform.Find ("Block").gameObject.SetActive (false);
		goMoveStillBtn.SetActive (false);
		
		amStill.Stop_OpenStill ();
		// スチルオブジェクトを非アクティブ
		StillMainObjActive = false;
		
		// Scrolling is turned back on because chooseAnimation disables it for non-still images.
		goScrollStill.transform.Find ("Scroll View").gameObject.GetComponent<UIScrollView> ().enabled = true;
		goScrollStill.transform.Find ("Scroll View").gameObject.GetComponent<UIScrollView> ().ResetPosition ();
		
		// ここで画像を完全に削除する
 		goScrollStill.transform.Find ("Scroll View").gameObject.SetActive(false);
		
		uitImgScrollBase.mainTexture = null;
		uitScrollImg2.mainTexture = null;
		
		// Restores the full-size tap area that OpenStill made smaller.
		resetTapBoxCollider();
		
		Resources.UnloadUnusedAssets ();
	}
	
	private void ScRollStillStart(){
		
		// Restarts the col_Area fade and copies the front texture into the scroll copy of Img2
		// when one is loaded.
		goScrollStill.transform.Find ("Scroll View").gameObject.GetComponent<UIScrollView> ().ResetPosition ();
		goScrollStill.transform.Find ("Scroll View/col_Area").gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
		goScrollStill.transform.Find ("Scroll View/col_Area").gameObject.GetComponent<TweenAlpha>().enabled = true;
		
		if( uitImg2.mainTexture != null){
			goScrollStill.transform.Find ("Scroll View/col_Area/Img2").gameObject.GetComponent<UITexture>().mainTexture = uitImg2.mainTexture;
		}
		
		goScrollStill.transform.Find ("Scroll View").gameObject.SetActive(true);
		
		goMoveStillBtn.SetActive(true);;

		// The move button's info hint fade restarts each time the button is shown.
		goMoveStillBtn.transform.Find ("info").gameObject.GetComponent<TweenAlpha> ().ResetToBeginning ();
		
		goMoveStillBtn.transform.Find ("info").gameObject.GetComponent<TweenAlpha> ().enabled = true;
		
	}

	
	private void closeMoveStill(){
		
		// Runs closeStill and then lifts the raycast block.
		closeStill ();
		StillManager_Finished ();
		
	}
	
	private void openFullScreen(){
		
		// Hides the scroll still and places a "Common/FullScreenStill" instance under
		// goFrontBottom, showing the same two scroll textures.
		goScrollStill.SetActive(false);
		
		goFullScreenStill = MyMethod.setInstantiate ("Common/FullScreenStill");
		
		MyMethod.setParrent (ref goFullScreenStill, ref goFrontBottom);
		
		goFullScreenStill.transform.Find ("Img1").gameObject.GetComponent<UITexture> ().mainTexture = uitImgScrollBase.mainTexture;
		goFullScreenStill.transform.Find ("Img2").gameObject.GetComponent<UITexture> ().mainTexture = uitScrollImg2.mainTexture;
		
		
	}
	
	private IEnumerator scCloseFullScreen(){
		
		// Plays the full-screen fade in reverse, shows the scroll still again after 0.1 s and
		// destroys the full-screen object after 1 s in total.
		goFullScreenStill.GetComponent<TweenAlpha>().PlayReverse();
		
		yield return new WaitForSeconds(0.1f);
		
		goScrollStill.SetActive(true);
		
		yield return new WaitForSeconds(0.9f);
		
		Destroy(goFullScreenStill);
		
		goFullScreenStill = null;
		
	}

}
