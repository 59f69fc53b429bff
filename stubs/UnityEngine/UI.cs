// Stand-in for the Unity engine's UI, events, event system and scene manager. Nothing is drawn;
// scenes are built by the builders the host registers.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1f;
		public Sprite sprite;
	}

	public class RawImage : Behaviour
	{
		public Texture texture;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void RemoveListener(UnityAction call) => calls.RemoveAll(c => c == call);
		public void Invoke() { foreach (UnityAction c in calls.ToArray()) c(); }
	}
}

namespace UnityEngine.EventSystems
{
	// No UI raycast here: the host marks which pointers are over the UI.
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current;
		public HashSet<int> pointersOverUI { get; } = new HashSet<int>();
		void OnEnable() => current = this;
		public bool IsPointerOverGameObject(int pointerId) => pointersOverUI.Contains(pointerId);
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	public static class SceneManager
	{
		public static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
		static int active;

		// Destroys every object, then builds the scene again through its builder.
		public static void LoadScene(int index)
		{
			Engine.Clear();
			active = index;
			builders[index]();
		}

		public static Scene GetActiveScene() => new Scene { buildIndex = active };
	}
}
