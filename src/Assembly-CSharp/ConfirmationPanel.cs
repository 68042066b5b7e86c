using UnityEngine;

/// <summary>
/// Shows and hides by toggling only its direct children, so this object itself stays active.
/// </summary>
public class ConfirmationPanel : MonoBehaviour {
	
	public static ConfirmationPanel manager;//singleton
	public UIButton confirm;//confirm button
	public UIButton decline;//decline button
	public UISprite background;//confirm panel
	public UISprite deepBackground;//game background

	private void Awake()
	{
		//singleton
		manager=this;
	}

	//enable all childs
	public void Show()
	{
		for (int i=0; i < transform.childCount; i++) 
		{
			transform.GetChild(i).gameObject.SetActive(true);
		}
	}

	//disable all childs
	public void Hide()
	{
		for (int i=0; i < transform.childCount; i++) 
		{
			transform.GetChild(i).gameObject.SetActive(false);
		}
	}
}
