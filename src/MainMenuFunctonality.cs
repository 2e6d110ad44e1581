/*
 * Button handlers for the main menu that load the first level by scene name, show or hide the
 * settings screen, and quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class MainMenuFunctonality : MonoBehaviour
{
    public string firstLevel;
    public GameObject settingsScreen;
    public PauseMenu pauseMenu;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void StartGame()
    {
        SceneManager.LoadScene(firstLevel);
    }
    public void OpenOptions()
    {
        Cursor.visible = true;
        settingsScreen.SetActive(true);
        // A SettingsOpen value of 1 makes PauseMenu ignore Escape while settings are shown, and
        // closing the screen resets it to 0.
        PlayerPrefs.SetInt("SettingsOpen", 1);

    }
    public void CloseOptions()
    {
        Cursor.visible = true;
        PlayerPrefs.SetInt("SettingsOpen",0);
        settingsScreen.SetActive(false);
    }
    public void QuitGame()
    {
        Application.Quit();
        Debug.Log("Quitting");
    }
}
