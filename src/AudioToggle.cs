/*
 * Syncs a Toggle with stored on/off switches. OnEnable reads the "giong_noi" switch when the
 * parent object is named GiongNoi and the "sound" switch otherwise. ToggleAudio and ToggleVoice
 * write a new value back to those switches.
 */
using UnityEngine;
using UnityEngine.UI;
using Manager;
public class AudioToggle : MonoBehaviour
{
    private Toggle toggle;

    private void OnEnable()
    {
        toggle = GetComponent<Toggle>();
        if (transform.parent.name == "AmSyvaza")
        {
            if (Switcher.Get("sound"))
            {
                this.toggle.isOn = true;
            }
            else
            {
                this.toggle.isOn = false;
            }
        } else if (transform.parent.name == "GiongNoi")
        {
            if (Switcher.Get("giong_noi"))
            {
                this.toggle.isOn = true;
            }
            else
            {
                this.toggle.isOn = false;
            }
        } else
        {
            if (Switcher.Get("sound"))
            {
                this.toggle.isOn = true;
            }
            else
            {
                this.toggle.isOn = false;
            }
        }
    }

    public void ToggleAudio(bool b)
    {
        Switcher.Set("sound", b);
        // Runs after Set, so the stored switch already holds b when ResetSound is called.
        Audio.Instance.ResetSound();
    }
    public void ToggleVoice(bool b)
    {
        Switcher.Set("giong_noi", b);
    }
}
