/*
 * Runs a staff-roll ending scene. It loads the StaffRoll CSV into a 2D array, shows one cell in
 * uilIndex, and starts the BGM two seconds after Start. Buttons return to the home scene, open the
 * privacy policy link, or open and close a popup held in mPrivacyPolicy.
 */
using UnityEngine;
using System.Collections;
using MyLibCSV;

public class SM_AnotherEnd : MainSceneManager
{
    private string[,] sCSVAry;

    public UILabel uilIndex;
    public BoxCollider colLogo;
    private GameObject mPrivacyPolicy;

    void Start()
    {
        sCSVAry = AppManager.instance.LoadCSV("StaffRoll");
        uilIndex.text = CSVMethod._GetTextData_Row(ref sCSVAry, "Staff", 1, 0);

        AudioManager.instance._SetData("kanekono", enumSoundType.BGM, false);
        StartCoroutine(sc_startBGM());
    }

    IEnumerator sc_startBGM()
    {
        yield return new WaitForSeconds(2.0f);
        AudioManager.instance._Play("kanekono");
    }

    public void SceneLoad_MyPage()
    {
		AudioManager.instance._Play("button");
        SingletonMB<SceneLoadManager>.Instance.LoadScene_Home(0.5f);
    }

    void Btn_PrivacyPolicy_Clicked()
    {
		AudioManager.instance._Play("button");
        SocialManager.Instance.OpenURL_PrivacyPolicy();
    }

    void btn_inquiry_click()
    {
        // The null check stops a second click from creating another popup while one is open;
        // closing resets the field to null so the popup can be opened again.
        if (null == mPrivacyPolicy)
        {
            RayBlock.instance.RayBlockActive(true);
            AudioManager.instance._Play("button");

            InstantiateObj("hoge", InstPos.Middle, ref mPrivacyPolicy);
            mPrivacyPolicy.GetComponent<PrivacyPolicyManager>().OnClicked += Btn_Close_PrivacyPolicy_Clicked;

            RayBlock.instance.RayBlockActive(false);
        }
    }

    void Btn_Close_PrivacyPolicy_Clicked()
    {
        if (null != mPrivacyPolicy)
        {
            mPrivacyPolicy.SetActive(false);
            Destroy(mPrivacyPolicy);
            mPrivacyPolicy = null;
            Resources.UnloadUnusedAssets();
        }
    }

    public void colActive()
    {
        colLogo.enabled = true;
    }
}
