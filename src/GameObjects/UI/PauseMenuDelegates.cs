/*
 * Wires the pause-menu buttons. Resume and high scores go to TimeManager and HighScore, options
 * opens the options window, and main menu stops recording and loads the main_menu scene.
 */
using UnityEngine;
 
public class PauseMenuDelegates : MonoBehaviour
{
    public UIButton resume;
    public UIButton highScore;
    public UIButton options;
    public UIButton mainMenu;

    void Start()
    {
        this.resume.onClick.Add(new EventDelegate(TimeManager.manager, "ResumeGame"));
        this.highScore.onClick.Add(new EventDelegate(HighScore.manager, "ShowHighScore"));
        this.options.onClick.Add(new EventDelegate(this, "Options"));
        this.mainMenu.onClick.Add(new EventDelegate(this, "MainMenu"));
    }

    public void Options() {
        UIManager.manager.SetActive(Window.Options, null);
    }

    public void MainMenu() {
		// StopRec also tags the clip with level, time and stars before the scene changes.
		EveryPlayController.manager.StopRec ();
        LevelInfo.manager.LoadLevel("main_menu",false);
    }
}
