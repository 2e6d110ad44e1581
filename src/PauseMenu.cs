/*
 * Pauses and resumes the game on Escape by toggling the pause panel, the GamePaused flag and
 * Time.timeScale together. The settings and main-menu buttons go through the same Pause and Resume
 * calls. The SettingsOpen preference, which the main menu also writes, blocks Escape while a
 * settings screen is open.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour
{
    public bool GamePaused;

    public GameObject pauseMenuUI;
    public GameObject mainMenu;
    public GameObject settingsMenu;
    public bool tempCursor;
    // Start is called before the first frame update
    void Start()
    {
        // PlayerPrefs persist between scenes and sessions, so a SettingsOpen value left at 1 would
        // otherwise keep Escape blocked.
        PlayerPrefs.SetInt("SettingsOpen", 0);
        if (GamePaused == false)
        {
            Time.timeScale = 1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && PlayerPrefs.GetInt("SettingsOpen") == 0)
        {
            if(GamePaused == false)
            {
                Cursor.visible = true;
                Pause();
            }
            else
            {
                Resume();
            }
        }
    }
    private void FixedUpdate()
    {
        Time.timeScale = GamePaused?0:1;
    }

    public void Resume()
    {
        Time.timeScale = 1;
        pauseMenuUI.SetActive(false);
        GamePaused = false;
        PlayerPrefs.SetInt("SettingsOpen", 0);
    }

    public void Pause()
    {
        pauseMenuUI.SetActive(true);
        GamePaused = true;
        Time.timeScale = 0;
        // tempCursor keeps the cursor visibility from before the pause.
        tempCursor = Cursor.visible;
        Cursor.visible = true;
    }
    public void OpenMainMenu()
    {
        Cursor.visible = true;
        Resume();
        mainMenu.SetActive(true);
        GamePaused = false;
    }
    public void OpenSettings()
    {
        Cursor.visible = true;
        settingsMenu.SetActive(true);
        PlayerPrefs.SetInt("SettingsOpen", 1);
        Pause();
    }
}
