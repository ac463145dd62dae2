/*
 * Pages through five help images with Back and Next buttons. Start shows page 1, and each
 * ctrlChangeImg call sets that page's sprite and binds the buttons to call ctrlChangeImg again
 * with the neighbouring page numbers, so the current page lives only in those bindings. Back is
 * greyed and unclickable on page 1, Next on page 5.
 */
using UnityEngine;
using NCMB;

using MyBtnLib;
using MyLibCSV;

public class MyRoomHelpCtrl : MonoBehaviour
{
    private SM_MyRoom gcMyRoom;

    public UISprite uisImg;
    public GameObject goBtn_Back;
    public GameObject goBtn_Next;

    // Use this for initialization
    void Start()
    {
        gcMyRoom = GameObject.FindWithTag ("SceneManager").GetComponent<SM_MyRoom>();

        ctrlChangeImg(1);
    }

    private void ctrlChangeImg(int iNo)
    {
        // The sprite name comes from the page number, e.g. page 3 gives "myroom_help3", so sprites
        // numbered 1 to 5 must exist.
        uisImg.spriteName = "myroom_help" + iNo.ToString();

        // A number outside 1 to 5 still changes the sprite name but leaves both buttons as they
        // were.
        switch (iNo) {
            case 1:
                BtnMethod.SetBtnFunction (ref goBtn_Next, "ctrlChangeImg", 2, 0);

                ctrlSpriteAndCol (false, goBtn_Back);
                ctrlSpriteAndCol (true, goBtn_Next);

                break;

            case 2:
                BtnMethod.SetBtnFunction (ref goBtn_Back, "ctrlChangeImg", 1, 0);
                BtnMethod.SetBtnFunction (ref goBtn_Next, "ctrlChangeImg", 3, 0);

                ctrlSpriteAndCol (true, goBtn_Back);
                ctrlSpriteAndCol (true, goBtn_Next);

                break;

            case 3:
                BtnMethod.SetBtnFunction (ref goBtn_Back, "ctrlChangeImg", 2, 0);
                BtnMethod.SetBtnFunction (ref goBtn_Next, "ctrlChangeImg", 4, 0);

                ctrlSpriteAndCol (true, goBtn_Back);
                ctrlSpriteAndCol (true, goBtn_Next);

                break;

            case 4:
                BtnMethod.SetBtnFunction (ref goBtn_Back, "ctrlChangeImg", 3, 0);
                BtnMethod.SetBtnFunction (ref goBtn_Next, "ctrlChangeImg", 5, 0);

                ctrlSpriteAndCol (true, goBtn_Back);
                ctrlSpriteAndCol (true, goBtn_Next);

                break;

            case 5:
                BtnMethod.SetBtnFunction (ref goBtn_Back, "ctrlChangeImg", 4, 0);

                ctrlSpriteAndCol (true, goBtn_Back);
                ctrlSpriteAndCol (false, goBtn_Next);
            
                break;
        }
    }

    /// <summary>
    /// Switches a button on or off as a pair: the BoxCollider decides whether it takes clicks, and
    /// the sprite is tinted grey (100,100,100) when off and white when on.
    /// </summary>
    private void ctrlSpriteAndCol(bool bSwitch, GameObject goObj)
    {
        bool isTrue = true;

        goObj.GetComponent<BoxCollider> ().enabled = bSwitch;

        if (bSwitch == false) {
            goObj.GetComponent<UISprite> ().color = new Color32(100, 100, 100, 255);

        } else if (bSwitch == isTrue) {
            goObj.GetComponent<UISprite> ().color = new Color32(255, 255, 255, 255);
        }
    }
}
