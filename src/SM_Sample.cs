/*
 * Scene manager for a sample screen. One button plays a sound and loads home, one opens the
 * privacy policy page through SocialManager, and one instantiates a popup into mPrivacyPolicy and
 * subscribes to its OnClicked event, which closes and destroys it.
 */
using UnityEngine;

public class SM_Sample : MainSceneManager
{
    GameObject mPrivacyPolicy;
	// Use this for initialization
	void Start ()
    {
    }

    public void SceneLoad_MyPage()
    {
        AudioManager.instance._Play("button");
        SingletonMB<SceneLoadManager>.Instance.LoadScene_Home(0.5f);
    }

    /// <summary>
    /// （ダミー）プライバシーポリシー作成
    /// 概要）（ダミー）プライバシーポリシー作成
    /// 詳細）（ダミー）プライバシーポリシー作成
    /// </summary>
    private void Btn_PrivacyPolicy_Clicked()
    {
        // ボタンクリックのSE
        AudioManager.instance._Play("button");

        // ブラウザ起動
        SocialManager.Instance.OpenURL_PrivacyPolicy();
    }

    private void btn_inquiry_click()
    {
        // The null check allows one popup at a time; the close handler sets the field back to null
        // so it can be opened again.
        if (null == mPrivacyPolicy)
        {
            RayBlock.instance.RayBlockActive(true);

            AudioManager.instance._Play("button");

            InstantiateObj("hoge", InstPos.Middle, ref mPrivacyPolicy);
            mPrivacyPolicy.GetComponent<PrivacyPolicyManager>().OnClicked += Btn_Close_PrivacyPolicy_Clicked;

            RayBlock.instance.RayBlockActive(false);
        }
    }
    /// <summary>
	/// プライバシーポリシーポップアップを閉じる処理
	/// 
	/// </summary>
	private void Btn_Close_PrivacyPolicy_Clicked()
    {
        //  プライバシーポリシーポップアップを閉じる処理
        if (null != mPrivacyPolicy)
        {
            mPrivacyPolicy.SetActive(false);
            Destroy(mPrivacyPolicy);
            mPrivacyPolicy = null;

            Resources.UnloadUnusedAssets();
        }
    }


}
