/*
 * Orders the two footer buttons by the active scene and loads the other scene on click.
 * Setting_FooterObj caches the scene name in stThisSceneName. It moves the current scene's button
 * to y 0 with depth 11 and the other button to y -10 with depth 10, and keeps go_myroom_max above
 * both at depth 12. The click handlers compare against the cached name, so clicking the current
 * scene's button does nothing.
 */
using UnityEngine;



public class Common_footer : ExtendedMonoBehaviour
{
    [SerializeField] private GameObject go_button_home;
    [SerializeField] private GameObject go_button_myroom;
    [SerializeField] private GameObject go_myroom_max;

    private string stThisSceneName;

    // Use this for initialization
    void Start()
    {
        Setting_FooterObj();
    }

    public void Setting_FooterObj()
    {
        // In any scene other than Home and MyRoom, neither branch runs and the buttons keep their
        // inspector positions and depths.
        stThisSceneName = SceneLoadManager.Instance.GetActiveSceneName;

        // HOMEシーンなら下からHome・MyRoomの順にしておく
        if (stThisSceneName.CompareTo("Home") == 0)
        {     
            go_button_home.transform.SetLocalPositionY(0f);
            go_button_myroom.transform.SetLocalPositionY(-10f);
            MyLib.MyMethod.setDepth(ref go_button_home, 11);
            MyLib.MyMethod.setDepth(ref go_button_myroom, 10);
            MyLib.MyMethod.setDepth(ref go_myroom_max, 12);
        }

        // MyRoomシーンなら下からMyRoom・Homeの順にしておく
        else if (stThisSceneName.CompareTo("MyRoom") == 0)
        {
            go_button_home.transform.SetLocalPositionY(-10f);
            go_button_myroom.transform.SetLocalPositionY(0f);
            MyLib.MyMethod.setDepth(ref go_button_home, 10);
            MyLib.MyMethod.setDepth(ref go_button_myroom, 11);
            MyLib.MyMethod.setDepth(ref go_myroom_max, 12);
        }
    }

    public bool ObjActive_myroom_max { set { go_myroom_max.SetActive(value); } }

    public void click_MoveHome()
    {
        if (stThisSceneName.CompareTo("Home") != 0)
        {
            // SceneLoadManager gets 0.5 as its argument; the same value is used for MyRoom.
            SceneLoadManager.Instance.LoadScene_Home(0.5f);
        }
    }

    public void click_MoveMyRoom()
    {
        if (stThisSceneName.CompareTo("MyRoom") != 0)
        {
            SceneLoadManager.Instance.LoadScene_MyRoom(0.5f);
        }
    }
}
