// Stand-in for NGUI (the UI toolkit the menus are made with): widgets, buttons, sliders, panels and event delegates.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UIPanel : MonoBehaviour
{
	public Vector2 clipOffset;
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	private bool state = true;

	public bool isEnabled
	{
		get { return enabled && state; }
		// Unlike NGUI, whose setter also turns the button's collider on or off and recolours it,
		// this stub only stores a flag that the getter joins with enabled.
		set { state = value; }
	}

	//sent by the UI when the button is clicked
	private void OnClick()
	{
		if(isEnabled)
			EventDelegate.Execute(onClick);
	}
}

public class UISlider : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	private float current;

	public float value
	{
		get { return current; }
		set
		{
			value = Mathf.Clamp01(value);
			if(current == value)
				return;
			current = value;
			EventDelegate.Execute(onChange);
		}
	}
}

//a script's method by name, or a callback
[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName;
	private Callback callback;

	public EventDelegate(Callback call)
	{
		callback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public void Execute()
	{
		if(callback != null)
			callback();
		else if(target != null)
			target.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, System.Type.EmptyTypes, null).Invoke(target, null);
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach(EventDelegate d in list.ToArray())
			d.Execute();
	}
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
	}
}
