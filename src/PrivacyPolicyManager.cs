/*
 * Drives a privacy policy window that starts hidden at zero scale. The link and mail buttons play
 * a sound and call SocialManager, and the close button fires one stored callback and then removes
 * it.
 */
using UnityEngine;

public class PrivacyPolicyManager : MonoBehaviour
{
    [SerializeField] private Transform tfWindow;

    [HideInInspector]
    public delegate void ButtonCloseClicked();
    [HideInInspector]
    public event ButtonCloseClicked OnClicked = delegate { };

    public void AddEventCallback(ButtonCloseClicked callback)
    {
        DeleteEventCallback();
        OnClicked += callback;
    }

    // 모든 Subscribe Event 삭제
    // ButtonCloseClicked 값이 null일 수도 있는 warning 해결
    private void DeleteEventCallback()
    {
        // Removing the list from itself removes every subscriber and leaves null.
        OnClicked = System.Delegate.RemoveAll(OnClicked, OnClicked) as ButtonCloseClicked;
    }

    private void Awake()
    {
        tfWindow.localScale = Vector3.zero;
    }

    private void Btn_Link_Clicked()
    {
        AudioManager.instance._Play("button");
        SocialManager.Instance.OpenURL_PrivacyPolicy();
    }


    private void Btn_Close_Clicked()
    {
        // Once the callback is removed, further close clicks do nothing until AddEventCallback
        // registers a new one.
        if (OnClicked != null)
        {
            AudioManager.instance._Play("cancel");
            OnClicked();
            DeleteEventCallback();
        }
    }

    private void Btn_Mail_Clicked()
    {
        AudioManager.instance._Play("button");
        SocialManager.Instance.Call_Mall();
    }
}
