// A stand-in for the Unity engine, which can't run here: its objects, with only the members that the
// game's scripts call and the engine behaviour that they rely on. Engine.cs runs the frames.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		/// <summary>
		/// A destroyed object tests false.
		/// </summary>
		public static implicit operator bool(Object obj)
		{
			return obj != null && !obj.destroyed;
		}

		/// <summary>
		/// Copies a GameObject with its children and components; fields that point inside the
		/// original point to the copies, and the copies' Awake runs before it returns.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			var copies = new Dictionary<Object, Object>();
			var copy = ((GameObject)original).Copy(copies);
			foreach (var component in copies.Values)
			{
				for (var type = component.GetType(); type != typeof(object); type = type.BaseType)
				{
					foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (field.GetValue(component) is Object value && copies.TryGetValue(value, out var mapped))
						{
							field.SetValue(component, mapped);
						}
					}
				}
			}
			Engine.Awake(copy);
			return copy;
		}

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			Engine.DestroyAfter(obj, t);
		}

		internal Object Clone()
		{
			return (Object)MemberwiseClone();
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";

		internal readonly List<Component> components = new List<Component>();

		public GameObject()
		{
			components.Add(new Transform { gameObject = this });
			Engine.objects.Add(this);
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (var component in components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// Calls the method on every script of this object; none need have it.
		/// </summary>
		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Engine.Message(this, methodName);
		}

		internal GameObject Copy(Dictionary<Object, Object> copies)
		{
			var copy = new GameObject { tag = tag };
			copies[this] = copy;
			copies[transform] = copy.transform;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.right = transform.right;
			for (int i = 1; i < components.Count; ++i)
			{
				var component = (Component)components[i].Clone();
				copies[components[i]] = component;
				copy.components.Add(component);
			}
			foreach (var child in transform.children)
			{
				child.gameObject.Copy(copies).transform.parent = copy.transform;
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			gameObject.SendMessage(methodName, options);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
	}

	/// <summary>
	/// A trigger box: its object's world position and world scale in x and y.
	/// </summary>
	public sealed class Collider : Component
	{
	}

	/// <summary>
	/// Positions, scales and the right axis; parents are never rotated.
	/// </summary>
	public sealed class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 right = new Vector3(1, 0, 0);

		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Vector3 up
		{
			get { return new Vector3(-right.y, right.x, 0); }
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition); }
		}

		internal Vector3 lossyScale
		{
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}
	}

	/// <summary>
	/// An orthographic camera onto Screen.width × Screen.height.
	/// </summary>
	public sealed class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5;

		/// <summary>
		/// The camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get { return Engine.objects.Find(o => o.tag == "MainCamera")?.GetComponent<Camera>(); }
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var centre = transform.position;
			float width = Screen.width * rect.width, height = Screen.height * rect.height;
			float pixelsPerUnit = height / (2 * orthographicSize);
			return new Vector3(Screen.width * rect.x + width / 2 + (position.x - centre.x) * pixelsPerUnit, Screen.height * rect.y + height / 2 + (position.y - centre.y) * pixelsPerUnit, position.z - centre.z);
		}
	}
}
