using UnityEngine;

/// <summary>
/// The settings button: turns the sound off, or on again.
/// </summary>
public class ButtonAudioOnOff : PanelButton
{
    public void Click()
    {
        AudioListener.volume = (AudioListener.volume > 0) ? 0 : 1;
    }
}
