/*
 * Binds the in-game restart, respawn and pause buttons by method name to the scene, player and
 * time managers. EventDelegate looks the methods up by these strings, so the strings must match
 * the target method names.
 */
using UnityEngine;

public class GameScreenDelegates : MonoBehaviour
{
    public UIButton respawnButton;
    public UIButton restartButton;
    public UIButton pauseButton;

    void Start()
    {
        this.restartButton.onClick.Add(new EventDelegate(SceneControl.manager, "RestartLevel"));
        this.respawnButton.onClick.Add(new EventDelegate(PlayerCreator.manager, "ResetPlayer"));
        this.pauseButton.onClick.Add(new EventDelegate(TimeManager.manager, "PauseGame"));
    }
}
