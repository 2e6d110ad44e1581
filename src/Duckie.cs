using UnityEngine;

public class Duckie : MonoBehaviour
{
    public AudioSource Audio;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void playSound()
    {
        if (Audio == null){
            Audio = GetComponent<AudioSource>();
        }
        Audio.Play();
        // Cleared after each play, so every call fetches this object's AudioSource again.
        Audio = null;

    }
}
