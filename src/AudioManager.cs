/*
 * Restores saved volumes on scene start by pushing each stored PlayerPrefs value into the mixer
 * parameter of the same name.
 */
using UnityEngine;
using UnityEngine.Audio;
public class AudioManager : MonoBehaviour
{
    public AudioMixer audioMixer;
    void Start()
    {
        // Keys missing from PlayerPrefs are skipped, leaving that mixer parameter at its current
        // value.
        if(PlayerPrefs.HasKey("Master_vol")) 
        {
        audioMixer.SetFloat("Master_vol", PlayerPrefs.GetFloat("Master_vol"));
        }
        if(PlayerPrefs.HasKey("Music_vol"))
        {
            audioMixer.SetFloat("Music_vol", PlayerPrefs.GetFloat("Music_vol"));
        }
        if(PlayerPrefs.HasKey("SFX_vol"))
        {
            audioMixer.SetFloat("SFX_vol", PlayerPrefs.GetFloat("SFX_vol"));
        }
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
}
