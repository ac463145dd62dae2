/*
 * 外部ページとSNSシェアの窓口。シーンをまたいで残る一つのインスタンス（Instance）。
 * プライバシーポリシー・開発元サイト・公式SNS・レビューページは Application.OpenURL で開き、
 * 問い合わせはメールアドレスを mailto で開く。開くアドレスとシェアの文言は下の設定にある。
 * シェアは端末のシェア画面（ShareSheet）に文言・画像・ストアのアドレスを渡し、閉じられたら
 * "iOSShareCallback" を isDone 付きで通知する（シェアミッションやプレゼントがこれを待っている）。
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Opens the app's external pages and hands text and pictures to the device share sheet. Each
/// opener reads its public static address at call time, so a changed address takes effect on the
/// next call. Every share overload funnels into Share, which passes the text, picture name and
/// StoreURL to ShareSheet.Show and posts iOSShareCallback with isDone once the sheet closes. One
/// instance survives scene loads.
/// </summary>
public class SocialManager : MonoBehaviour
{
	static SocialManager SocialManagerInstance = null;

	public static SocialManager Instance {
		get {
			return SocialManagerInstance;
		}
	}

	// 開くアドレスとシェアの文言（設定）
	public static string PrivacyPolicyURL = "https://example.com/privacy-policy";
	public static string DevWebURL = "https://example.com/";
	public static string OfficialSnsURL = "https://example.com/official-sns";
	public static string ReviewURL = "https://example.com/app-review";
	public static string StoreURL = "https://example.com/app";
	public static string MailAddress = "support@example.com";
	public static string ShareText = "プレイ中！";

	// スクリーンショットをシェアするときの画像名
	const string SCREENSHOT_NAME = "ScreenShot.png";

	void Awake()
	{
		// A later copy destroys its own object, so only the first instance is kept.
		if( SocialManagerInstance != null ) {
			Destroy( this.gameObject );
		}else{
			DontDestroyOnLoad( this.gameObject );
			SocialManagerInstance = this;
		}
	}

	public void OpenURL_PrivacyPolicy()
	{
		Application.OpenURL(PrivacyPolicyURL);
	}

	public void OpenURL_DevWeb()
	{
		Application.OpenURL(DevWebURL);
	}

	public void OpenURL_OfficialTwitter()
	{
		Application.OpenURL(OfficialSnsURL);
	}

	/// <summary>
	/// 問い合わせメール
	/// </summary>
	public void Call_Mall()
	{
		// Only the address follows mailto:, so no subject or body is filled in.
		Application.OpenURL("mailto:" + MailAddress);
	}

	public void call_ReviewURL()
	{
		Application.OpenURL(ReviewURL);
	}

	/// <summary>
	/// 画像をいつもの文言でシェア
	/// </summary>
	public void call_SNS(string strPicture)
	{
		Share(ShareText, strPicture);
	}

	/// <summary>
	/// 文言をシェア（iSnsType はシェア先：0 はシェア画面で選ぶ）
	/// </summary>
	public void call_SNS(int iSnsType, string strText)
	{
		// iSnsType does not change what is shared here: only the text goes out, with no picture.
		Share(strText, null);
	}

	/// <summary>
	/// 画像と文言をシェア
	/// </summary>
	public void call_SNS(string strPicture, string strText)
	{
		Share(strText, strPicture);
	}

	/// <summary>
	/// いつもの文言をシェア
	/// </summary>
	public void call_SNS_Default()
	{
		Share(ShareText, null);
	}

	/// <summary>
	/// 今の画面（スクリーンショット）をいつもの文言でシェア
	/// </summary>
	public void call_SNS_SS_Default()
	{
		// Passes only the fixed file name; nothing in this class captures the screen.
		Share(ShareText, SCREENSHOT_NAME);
	}

	void Share(string strText, string strPicture)
	{
		ShareSheet.Show(strText, strPicture, StoreURL, (bDone) => {
			Hashtable mData = new Hashtable();
			// Carries bDone as the sheet reported it, so listeners can tell a completed share from
			// one that was not.
			mData["isDone"] = bDone;
			// The sender is this manager and the name is fixed, so listeners must observe exactly
			// iOSShareCallback.
			NotificationCenter.DefaultCenter.PostNotification(this, "iOSShareCallback", mData);
		});
	}
}
