/*
 * Shows a notice popup whose two buttons both close it by destroying the popup's GameObject and
 * then calling OnClose with false. Awake registers the sound effects and wires both buttons, so
 * the popup responds as soon as it is instantiated.
 */
using UnityEngine;
using System;

public class MeiteiViewController : ExtendedMonoBehaviour
{
    public GameObject oMainView;

    public Action<bool> OnClose;

    void Awake()
    {
        SetupSound();
        SetView();
    }

    void SetupSound()
    {
        AudioManager.instance._SetData_SE("get", 1f, false, false);
        AudioManager.instance._SetData_SE("login", 1f, false, false);
    }

    public void SetView()
    {
        AudioManager.instance._Play("button");

        // Only this close button plays the close sound; the other button closes silently.
        UIEventListener.Get(oMainView.FindChild("Sprite_BG/Button_Close")).onClick = (sender) =>
        {
            AudioManager.instance._Play("close");
            gameObject.SetActive(false);
            NGUITools.Destroy(gameObject);

            if (OnClose != null)
                OnClose(false);
        };

        UIEventListener.Get(oMainView.FindChild("Sprite_BG/Button")).onClick = (sender) =>
        {
            gameObject.SetActive(false);
            NGUITools.Destroy(gameObject);

            if (OnClose != null)
                OnClose(false);
        };
    }
}
