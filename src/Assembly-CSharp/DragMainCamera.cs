using UnityEngine;

/// <summary>
/// Passes press and drag to the camera, except in the main_menu scene.
/// </summary>
public class DragMainCamera : MonoBehaviour {

	private void OnPress(bool press)
	{
		//we are on main menu we dont need to do this
		if(SceneControl.manager.MainMenuScene)
			return;

		CameraController.manager.OnPress(press);
	}

	private void OnDrag(Vector2 delta)
	{
		//we are on main menu we dont need to do this
		if(SceneControl.manager.MainMenuScene)
			return;

		CameraController.manager.OnDrag(delta);
	}
}
