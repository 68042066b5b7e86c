// Stand-in for the Unity engine (UnityEngine): MonoBehaviour and its coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal float wakeTime;//game time it waits for
		internal bool endOfFrame;//waits for the end of the frame
		internal int frame;//frame it last ran in
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal bool running;//awoken, enabled and active
		internal List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return StartCoroutine(routine, null);
		}

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			return StartCoroutine((IEnumerator)Engine.Send(this, methodName, value), methodName);
		}

		private Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			if(routine == null)
				return null;
			if(!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = this, routine = routine, name = methodName, frame = Time.frameCount };
			coroutines.Add(c);
			Engine.Step(c);
			return c;
		}

		public void StopCoroutine(string methodName)
		{
			foreach(Coroutine c in coroutines.ToArray())
				if(c.name == methodName)
					Stop(c);
		}

		public void StopAllCoroutines()
		{
			foreach(Coroutine c in coroutines.ToArray())
				Stop(c);
		}

		private void Stop(Coroutine c)
		{
			c.done = true;
			coroutines.Remove(c);
		}
	}
}
