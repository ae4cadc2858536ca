/*
 * Settings overlay. On each enable the two sliders load AudioManager's sound and music volumes,
 * slider changes pass straight to AudioManager, and Back saves before hiding.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingUI : MonoBehaviour
{
    public Slider sound;
    public Slider music;

    private void OnEnable()
    {
        sound.value = AudioManager.Instance.soundV;
        music.value = AudioManager.Instance.musicV;
    }

    public void BackBtnClick()
    {
        AudioManager.Instance.Save();
        AudioManager.Instance.PlayerBtnSound();
        gameObject.SetActive(false);
    }
    
    public void SVChange()
    {
        AudioManager.Instance.SetSV(sound.value);
    }
    public void MVChange()
    {
        AudioManager.Instance.SetMV(music.value);
    }
}
