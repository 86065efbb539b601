// Stands in for the Unity engine: the objects and components that the game's scripts use, written
// for this project from the scripts' calls. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

public class Object {
	public string name;

	public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation){
		var copies = new Dictionary<object, object>();
		GameObject copy = (GameObject)Copy(original, original, copies);
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		foreach(object c in copies.Values) if(c is Component) Application.Send((Component)c, "Awake");
		return copy;
	}

	// Copies the original and the objects parented to it, with their components; a field that
	// points into the original points into the copy.
	static object Copy(object value, GameObject root, Dictionary<object, object> copies){
		GameObject o = value as GameObject ?? (value as Component)?.gameObject;
		if(o == null || (o != root && o.transform.parent != root.transform)) return value;
		if(!copies.ContainsKey(o)){
			GameObject c = new GameObject(o.name){ tag = o.tag, activeSelf = o.activeSelf };
			copies[o] = c;
			c.components.Clear();
			foreach(Component k in o.components) copies[k] = c.Add((Component)Activator.CreateInstance(k.GetType()));
			c.transform = (Transform)copies[o.transform];
			foreach(Component k in o.components)
				foreach(FieldInfo f in k.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(copies[k], Copy(f.GetValue(k), root, copies));
		}
		return copies[value];
	}

	// Removed at the end of the frame.
	public static void Destroy(GameObject obj){
		Application.destroyed.Add(obj);
	}

	public static void DontDestroyOnLoad(GameObject target){
		target.kept = true;
	}
}

public class GameObject : Object {
	// The objects of the loaded scene and those kept from earlier ones.
	public static List<GameObject> scene = new List<GameObject>();
	public string tag = "Untagged";
	public bool activeSelf = true;
	public bool kept;
	public Transform transform;
	public List<Component> components = new List<Component>();

	// A prefab belongs to no scene: only its copies do.
	public GameObject(string name, bool prefab = false){
		this.name = name;
		transform = AddComponent<Transform>();
		if(!prefab) scene.Add(this);
	}

	public T AddComponent<T>() where T : Component, new(){
		return (T)Add(new T());
	}

	internal Component Add(Component c){
		c.gameObject = this;
		components.Add(c);
		return c;
	}

	public void SetActive(bool value){
		activeSelf = value;
	}

	public Component GetComponent(Type type){
		return components.Find(type.IsInstanceOfType);
	}

	public static GameObject FindWithTag(string tag){
		return scene.Find(o => o.activeSelf && o.tag == tag);
	}

	public static GameObject FindGameObjectWithTag(string tag){
		return FindWithTag(tag);
	}
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform { get { return gameObject.transform; } }

	public Component GetComponent(Type type){
		return gameObject.GetComponent(type);
	}
}

public class Behaviour : Component {
	public bool enabled = true;
	internal bool started;
}

public class MonoBehaviour : Behaviour {
	public void InvokeRepeating(string methodName, float time, float repeatRate){
		Application.repeats.Add(new Repeat{ behaviour = this, method = methodName, next = Application.time + time, rate = repeatRate });
	}
}

class Repeat {
	public MonoBehaviour behaviour;
	public string method;
	public float next, rate;
}

// A child follows its parent's position; turns are its own.
public class Transform : Component {
	public Transform parent;
	public Vector3 localPosition;
	public Quaternion rotation = Quaternion.identity;

	public Vector3 position {
		get { return parent == null ? localPosition : parent.position + localPosition; }
		set { localPosition = parent == null ? value : value - parent.position; }
	}

	public void Translate(Vector3 translation){
		position = position + rotation * translation;
	}

	public void Rotate(Vector3 eulers){
		rotation = rotation * Quaternion.Euler(eulers);
	}
}
}
