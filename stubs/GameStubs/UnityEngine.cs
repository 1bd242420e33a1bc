// Stand-in for the Unity engine, its Input System and TextMeshPro: the objects, components, hierarchy,
// keys and texts that the plug-in's HUD uses, and the namespaces that its usings name.
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name = "";
	}

	public struct Vector2(float x, float y)
	{
		public float x = x;
		public float y = y;
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; } = null!;
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component;

	public class Transform : Component
	{
		internal Transform? parent;
		internal readonly List<Transform> children = new();

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			this.parent?.children.Remove(this);
			this.parent = parent;
			parent.children.Add(this);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
		public Vector2 pivot;
		public Vector2 anchorMax;
		public Vector2 anchorMin;
		public Vector2 sizeDelta;
	}

	public class GameObject : Object
	{
		private static readonly List<GameObject> all = new();
		private readonly List<Component> components = new();

		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		/// <summary>Adds a component of the type and runs its Awake, as the engine does.</summary>
		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type)!;
			component.gameObject = this;
			components.Add(component);
			type.GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault()!;

		public void SetActive(bool value) => activeSelf = value;

		/// <summary>Finds an object by the names on its path from a root object, such as "GAME/GUIManager/Canvas_HUD".</summary>
		public static GameObject Find(string name)
		{
			var names = name.Split('/');
			var found = all.FirstOrDefault(root => root.transform.parent == null && root.name == names[0]);
			foreach (var child in names.Skip(1))
				found = found?.transform.children.Select(transform => transform.gameObject).FirstOrDefault(o => o.name == child);
			return found!;
		}
	}
}

namespace UnityEngine.InputSystem
{
	public class KeyControl
	{
		/// <summary>True during the frame in which the key is pressed.</summary>
		public bool wasPressedThisFrame { get; internal set; }
	}

	public class Keyboard
	{
		public static Keyboard current { get; } = new();

		public KeyControl f1Key { get; } = new();
		public KeyControl f2Key { get; } = new();
		public KeyControl f3Key { get; } = new();
		public KeyControl f4Key { get; } = new();
		public KeyControl f5Key { get; } = new();
		public KeyControl f9Key { get; } = new();
	}
}

namespace TMPro
{
	public class TextMeshProUGUI : UnityEngine.MonoBehaviour
	{
		public string text = "";

		// UI components come with a RectTransform, which places them on the canvas.
		private void Awake() => gameObject.AddComponent<UnityEngine.RectTransform>();
	}
}
