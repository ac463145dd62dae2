/*
 * Plays a sound when an NGUI object is clicked. A non-empty oSoundName takes priority; otherwise
 * the enum value's name is played, and None plays nothing.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    public enum SoundName { None, button, cancel, pin, pera }

    public string	oSoundName;
    public SoundName mSoundName;

    void OnClick()
    {
        if (oSoundName != string.Empty)
        {
            AudioManager.instance._Play(oSoundName);
            return;
        }
        
        if (mSoundName != SoundName.None)
        {
            // Enum member names double as sound names, so SoundName.pin plays "pin".
            AudioManager.instance._Play(mSoundName.ToString());
            return;
        }
    }
}
