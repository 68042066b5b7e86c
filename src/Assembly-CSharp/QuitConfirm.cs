using UnityEngine;

public class QuitConfirm : MonoBehaviour {

	/// <summary>
	/// The static Show, Hide and Showing all go through this instance, so they need Awake to have
	/// run.
	/// </summary>
	private static QuitConfirm manager;
	private Transform mTrans;
	private bool show;
	public static bool Showing
	{
		get 
		{
			return manager.show;
		}
	}

	private void Awake()
	{
		//singleton
		manager=this;
		mTrans=transform;
		// Starts hidden, whatever the scene had active.
		Hide();
	}

	//hide panel
	public static void Hide()
	{
		for (int i=0; i < manager.mTrans.childCount; i++) 
		{
			manager.mTrans.GetChild(i).gameObject.SetActive(false);
		}

		//disable colider
		manager.collider.enabled=false;
		manager.show=false;
	}

	//show panel
	public static void Show()
	{
		for (int i=0; i < manager.mTrans.childCount; i++) 
		{
			manager.mTrans.GetChild(i).gameObject.SetActive(true);
		}

		//enable colider
		manager.collider.enabled=true;
		manager.show=true;
	}

	//quit app completly
	public void Quit()
	{
		Application.Quit();
	}

	//cancel the event and return to the game
	public void Cancel()
	{
		Hide();
	}
}
