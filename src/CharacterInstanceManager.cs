/*
 * Shows one character portrait built from a body texture, a face texture and an eye sprite atlas,
 * with fades when the character or the face changes. InitViewCharacter parses the character and
 * face numbers and records whether the character differs from the previous call. It then calls
 * ViewCharacter, which loads the textures for CharaData[iCharacterDataIndex] and cross-fades the
 * old face out through a separate effect layer. ViewCharacter reads the shared index and change
 * flag, so it relies on InitViewCharacter having set them first. A negative index means no
 * character and clears the portrait.
 */
using UnityEngine;

public class CharacterInstanceManager : MonoBehaviour {

	protected const string stResourcesPath = "chara/";

	public int CharacterDataIndex
	{
		get { return iCharacterDataIndex; }
	}
	
	public int CharacterMaxFaceCount
	{
		get { return iCharacterMaxFaceCount; }
	}

	#region SerializeField
	[SerializeField]
	protected TweenAlpha twaFullBody;
	[SerializeField]
	protected TweenAlpha twaFaceEffect;
	[SerializeField]
	protected UITexture uitFaceEffect;
	[SerializeField]
	protected TweenAlpha twaFace;
	
	[SerializeField]
	protected UITexture uitBody;
	[SerializeField]
	protected UITexture uitFace;
	[SerializeField]
	protected UISprite uisEye;
	[SerializeField]
	protected TweenColor twcEye;

    [SerializeField]
    protected EyeAnimation EyeAm;
	#endregion
	
	public CharacterData[]	CharaData;
	
	/// <summary>
	/// -1 means no character; DataInit puts all three back to -1 so the next InitViewCharacter
	/// counts any character as a change.
	/// </summary>
	protected int			iCharacterDataIndex = -1;
	protected int			iCharacterMaxFaceCount = -1;
	/// <summary>
	/// Index from the previous InitViewCharacter call, compared with the new one to set
	/// bCharacterChange.
	/// </summary>
	protected int			iBeforeCharaNum = -1;

	/// <summary>
	/// Set by InitViewCharacter and read by ViewCharacter to decide whether the full reset, body
	/// load and eye atlas load happen; cleared again at the end of InitViewCharacter.
	/// </summary>
	protected bool			bCharacterChange;
	
	// 全身アニメーションの反転チェックフラグ
	bool bFullBodyReverseFlg;

	public void Awake(){
	}

	public void DataInit()
	{
		iCharacterDataIndex = -1;
		iCharacterMaxFaceCount = -1;
		iBeforeCharaNum = -1;
	}
	
	///指定された立絵を消す
	public void ResetChara(bool ForcedReset = false)
	{
        // Clears only when no character is selected or the caller forces it; ViewCharacter forces
        // it on a character change.
        if (0 > iCharacterDataIndex || ForcedReset )
        {
			Debug.Log( "ResetChara" );
			ResetFaceEffect();
			
			uitBody.enabled = false;
			uitFace.enabled = false;
			uisEye.enabled = false;
			
			uitBody.mainTexture	= null;
			uitFace.mainTexture	= null;
            uisEye.atlas = null;
			
			uitBody.enabled = true;
			uitFace.enabled = true;
			uisEye.enabled = true;
		}
	}

	/// <summary>
	/// Stops the effect tween's coroutines and empties the crossfade layer, putting its alpha back
	/// to 1 so the next fade starts opaque.
	/// </summary>
	protected virtual void ResetFaceEffect()
	{
		twaFaceEffect.StopAllCoroutines();
		
		uitFaceEffect.mainTexture	= null;
		uitFaceEffect.alpha			= 1.0f;
	}

	/// <summary>
	/// 立ち絵が一瞬表示される事を防ぐ
	/// </summary>
	void DisplayBugCountermeasure(){
		// アクティブにタイミングで初期角なので一度非表示
		if(uitBody.mainTexture == null){
			
			// White with alpha 0 hides body and face while no body texture is set; once one is
			// set, both become fully opaque.
			uitBody.color = new Color32(0xff, 0xff, 0xff, 0x00);
			uitFace.color = new Color32(0xff, 0xff, 0xff, 0x00);
			
		}else{
			
			uitBody.color = new Color32(0xff, 0xff, 0xff, 0xff);
			uitFace.color = new Color32(0xff, 0xff, 0xff, 0xff);
			
		}
		
	}

	/// <summary>
	/// With bFullBodyReverseFlg set, the next character change skips rewinding the tween, so
	/// PlayForward runs forward from where this reverse playback left it.
	/// </summary>
	public void FullBodyPlayReverse(){
		twaFullBody.PlayReverse();
		// アニメーション逆再生したらフラグをオンにする
		bFullBodyReverseFlg = true;
	}
	
	//立ち絵の初期化
	///キャラ・表情に応じた状態を反映する
	public void InitViewCharacter(string mStrFaceNum, string mStrCharaNum, bool mAlphaEffect = true)
	{
		// Face numbers are one-based: "3" becomes "03" and then index 2, "12" gives 11, and "0" or
		// an empty string gives index 0.
		int		faceIndex = 0;
		
		// One-digit numbers get a leading zero, e.g. character "1" becomes "01", which
		// GetCharacterIndex turns into index 0.
		if(mStrCharaNum.Length == 1)
			mStrCharaNum = mStrCharaNum.Insert(0, "0");
		if(mStrFaceNum.Length == 1)
			mStrFaceNum = mStrFaceNum.Insert(0, "0");
		
		if( !string.IsNullOrEmpty( mStrFaceNum ))
		{
			if( mStrFaceNum.Length == 2 && mStrFaceNum.StartsWith( "0" ) )
			{
				faceIndex = ( int.Parse( mStrFaceNum[1].ToString() ) - 1 );
			}else{
				faceIndex = ( int.Parse( mStrFaceNum ) - 1 );
			}
			
			if( faceIndex < 0 )faceIndex = 0;
			
		}
		
		iCharacterDataIndex = GetCharacterIndex( mStrCharaNum );

		// An empty string or "00" gives a negative index; since iCharacterDataIndex is already
		// negative, ResetChara clears without the force flag, and the next real character counts
		// as a change.
		if( 0 > iCharacterDataIndex )//NonChara
		{
			Debug.Log( "ResetChara >> " + iCharacterDataIndex );
			ResetChara();
			
			iBeforeCharaNum = iCharacterDataIndex;

			return;
		}
		
		
		if(	iBeforeCharaNum != iCharacterDataIndex ) {
			Debug.Log( "mAlphaEffect >> " + mAlphaEffect );
			bCharacterChange = true;
		} else {
			bCharacterChange = false;
		}
		
		iBeforeCharaNum = iCharacterDataIndex;
		
		// Number of face files for this character; faceIndex must stay below it because
		// ViewCharacter indexes stFileName_BodyFace with it.
		iCharacterMaxFaceCount = CharaData[iCharacterDataIndex].stFileName_BodyFace.Length;
		
		/// キャラ・表情に応じた状態を反映する
		ViewCharacter( faceIndex, true, 0.3f );
		
		// The face crossfade above runs in every case; mAlphaEffect only chooses between fading
		// the full body in and showing it at once.
		if( bCharacterChange ){
			
			    if( mAlphaEffect ) 
				{
					// If FullBodyPlayReverse ran since the last change, the tween is not rewound
					// and the flag is cleared instead.
					twcEye.enabled = true;

					// もし、アニメーションがリバースがかかっていたらリバースさせる
					// 実質背景が変わった時だけ
					if(bFullBodyReverseFlg){
						// リバース解除
						bFullBodyReverseFlg = false;
					}else{
						// フェードアルファ始点
						twaFullBody.ResetToBeginning ();
					}

					// フェードアルファ実行
					twaFullBody.PlayForward ();
					
				} 
				else
				{
					// Without the fade, the tweens are stopped, the eye tint goes back to white
					// and the whole widget is made opaque at once.
					twaFullBody.enabled			= false;
					twcEye.enabled = false; 
					this.uisEye.color = Color.white;

					twaFullBody.StopAllCoroutines();
					
					this.transform.GetComponent<UIWidget> ().alpha = 1.0f;
				}
			bCharacterChange = false;
		}
	}
	
	//立ち絵更新
    public virtual void ViewCharacter(int mFIndex, bool mAlphaEffect = true, float fAlphaEffectDuration = 0.3f)
    {
		// Paths are "chara/" + folder + "/" + file name; the eye path stays empty when the
		// character has no eye file.
		string	BodyLoadPath = stResourcesPath + CharaData[iCharacterDataIndex].stFileName_Folder + "/";
		string	bodyImageName = BodyLoadPath + CharaData[iCharacterDataIndex].stFileName_Body;
		string	faceImageName = BodyLoadPath + CharaData[iCharacterDataIndex].stFileName_BodyFace[mFIndex];
		string eyeImageName = !string.IsNullOrEmpty(CharaData[iCharacterDataIndex].stFileName_Eye) ? BodyLoadPath + CharaData[iCharacterDataIndex].stFileName_Eye : string.Empty;

		// A character change first clears body, face and eye, so the old face is already gone and
		// the crossfade layer below gets no texture.
		if( bCharacterChange )
		{
			ResetChara(true);
		}
		
		if( bCharacterChange ) {
			
			uitBody.mainTexture	= AbdlManager.Instance.Load_Texture("chara", bodyImageName);//read
			
		}
		
		// The old face is copied to the effect layer, which fades from 1 to 0 over the whole
		// duration while the new face fades from 0.7 to 1 in half of it; with the default 0.3 s
		// that is 0.3 s and 0.15 s.
		if( mAlphaEffect )
		{
			ResetFaceEffect();
			twaFace.StopAllCoroutines();
			
			uitFaceEffect.mainTexture = uitFace.mainTexture;
			
			twaFaceEffect.duration		= fAlphaEffectDuration;
			twaFaceEffect.delay			= 0f;
			twaFaceEffect.from			= 1.0f;
			twaFaceEffect.to			= 0.0f;
			
			twaFace.duration			= fAlphaEffectDuration / 2f;
			twaFace.delay				= 0f;
			twaFace.from				= 0.7f;
			twaFace.to					= 1f;
			
			twaFaceEffect.ResetToBeginning();
			twaFace.ResetToBeginning();
		}else{

			ResetFaceEffect();
		}

		uitFace.mainTexture	= AbdlManager.Instance.Load_Texture("chara", faceImageName);//read
		
		// The eye atlas and its sprite list change only with the character; with the fade, the eye
		// animation stops on its default frame, otherwise it starts playing at once.
		if(bCharacterChange) {
            uisEye.atlas = AbdlManager.Instance.Load_UIAtlas("chara", eyeImageName);
		    EyeAm.RebuildSpriteList(0, "me", false);
			if( mAlphaEffect ) {

                EyeAm.Stop();
                EyeAm.DefaultEye();
				
			}else{
                EyeAm.Play();
			}
			
		}
		
		if( mAlphaEffect )
		{
			twaFaceEffect.PlayForward();
			twaFace.PlayForward();
			
		}

		// Releases assets that are no longer referenced, such as the textures just replaced.
		Resources.UnloadUnusedAssets ();

	}
	/// <summary>
    /// Finish_FaceCrossFade呼び出しから視線切り替え再生
    /// </summary>
	public void Finish_FaceCrossFade()
	{
        // Restarts the eye animation that ViewCharacter stopped when it ran with the fade.
        EyeAm.Play();
	}
	
	//キャラ名に対応するCharacterDataのインデックス番号を取得する
	public int GetCharacterIndex(string strCharaNum)
	{
		// Character numbers are one-based: "01" gives 0 and an empty string gives -1.
		if(strCharaNum == string.Empty)	return -1;
		return int.Parse(strCharaNum) - 1;
	}
}
