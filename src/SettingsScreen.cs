/*
 * Settings panel that copies the current display and audio state into its controls on start and
 * writes changes back when its handlers are called. Each volume slider drives the mixer parameter
 * and also saves the same value to PlayerPrefs under the same key, which AudioManager reads at
 * startup.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Audio;
using TMPro;

public class SettingsScreen : MonoBehaviour
{
    public Toggle fullScreenToggle, vsyncToggle;
    public AudioMixer theMixer;

    public TMP_Text mastLabel, musicLabel, sfxLabel;
    public Slider masterSlider, musicSlider, sfxSlider;
    // Start is called before the first frame update
    void Start()
    {
        // The controls start from the live Screen and QualitySettings values rather than from
        // saved preferences.
        fullScreenToggle.isOn = Screen.fullScreen;
        if (QualitySettings.vSyncCount == 0)
        {
            vsyncToggle.isOn = false;
        }
        else
        {
            vsyncToggle.isOn = true;
        }

        float val=0f;
        theMixer.GetFloat("Master_vol", out val);
        masterSlider.value= val;

        theMixer.GetFloat("Music_vol", out val);
        musicSlider.value = val;

        theMixer.GetFloat("SFX_vol", out val);
        sfxSlider.value = val;

        // Labels show the slider value plus 80, so a mixer level of -80 reads 0 and a level of 0
        // reads 80.
        mastLabel.text = (masterSlider.value + 80).ToString();
        musicLabel.text = (musicSlider.value + 80).ToString();
        sfxLabel.text = (sfxSlider.value + 80).ToString();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void ApplyGraphics()
    {
        
        Screen.fullScreen = fullScreenToggle.isOn;
        // vSyncCount 1 waits for every vertical blank, and 0 turns vsync off.
        if(vsyncToggle.isOn)
        {
            QualitySettings.vSyncCount = 1;
        }
        else
        {
            QualitySettings.vSyncCount = 0;
        }
    }
    public void SetMasterVolume()
    {
        mastLabel.text = (masterSlider.value + 80).ToString();
        theMixer.SetFloat("Master_vol", masterSlider.value);
        // The value is saved on every change so AudioManager can restore it in the next scene or
        // session.
        PlayerPrefs.SetFloat("Master_vol", masterSlider.value);
    }
    public void SetMusicVolume()
    {
        musicLabel.text = (musicSlider.value + 80).ToString();
        theMixer.SetFloat("Music_vol", musicSlider.value);
        PlayerPrefs.SetFloat("Music_vol", musicSlider.value);
    }
    public void SetSFXVolume()
    {
        sfxLabel.text = (sfxSlider.value+80).ToString();
        theMixer.SetFloat("SFX_vol", sfxSlider.value);
        PlayerPrefs.SetFloat("SFX_vol", sfxSlider.value);
    }
}
