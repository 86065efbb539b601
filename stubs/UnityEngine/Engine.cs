// Stands in for the Unity engine: scenes, frames, messages, input, saved progress, sound settings
// and the police cars' agent, written for this project from the scripts' calls. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {

public class Application {
	// The scenes in build order, each with the code that makes its objects.
	public static List<(string name, Action build)> scenes = new List<(string name, Action build)>();
	public static string loadedLevelName;
	public static int loadedLevel;
	public static bool quit;
	internal static float time;
	internal static List<GameObject> destroyed = new List<GameObject>();
	internal static List<Repeat> repeats = new List<Repeat>();
	static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();
	static int next = -1;

	// Only queued: the load happens at the end of the frame.
	public static void LoadLevel(string name){
		LoadLevel(scenes.FindIndex(s => s.name == name));
	}

	public static void LoadLevel(int index){
		next = index;
	}

	public static void Quit(){
		quit = true;
	}

	public static void Frame(float deltaTime){
		Time.deltaTime = deltaTime;
		time += deltaTime;
		foreach(Behaviour b in Live()) if(!b.started){
			b.started = true;
			Send(b, "Start");
		}
		foreach(Behaviour b in Live()) Send(b, "Update");
		foreach(Repeat r in repeats.ToArray()){
			if(!GameObject.scene.Contains(r.behaviour.gameObject)) repeats.Remove(r);
			else if(time >= r.next){
				r.next += r.rate;
				Send(r.behaviour, r.method);
			}
		}
		foreach(NavMeshAgent agent in Live().OfType<NavMeshAgent>()) agent.Move(deltaTime);
		Collide();
		GameObject.scene.RemoveAll(destroyed.Contains);
		destroyed.Clear();
		if(next >= 0) Load();
	}

	// The components of the active objects.
	static List<Component> Active(){
		return GameObject.scene.Where(o => o.activeSelf).SelectMany(o => o.components).ToList();
	}

	// The enabled behaviours of the active objects.
	static List<Behaviour> Live(){
		return Active().OfType<Behaviour>().Where(b => b.enabled).ToList();
	}

	internal static void Send(Component c, string message, params object[] args){
		var method = c.GetType().GetMethod(message);
		if(method != null) method.Invoke(c, args);
	}

	// Objects whose spheres begin to overlap both get OnCollisionEnter with the other.
	static void Collide(){
		var now = new HashSet<(SphereCollider, SphereCollider)>();
		var bodies = Active().OfType<SphereCollider>().ToList();
		for(int i = 0; i < bodies.Count; i++) for(int j = i + 1; j < bodies.Count; j++){
			SphereCollider a = bodies[i], b = bodies[j];
			if(Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) continue;
			now.Add((a, b));
			if(touching.Contains((a, b))) continue;
			Touch(a.gameObject, b.gameObject);
			Touch(b.gameObject, a.gameObject);
		}
		touching = now;
	}

	static void Touch(GameObject o, GameObject other){
		foreach(Component c in o.components.ToArray()) Send(c, "OnCollisionEnter", new Collision{ gameObject = other });
	}

	// Objects not kept are destroyed, the scene's objects are made and then awoken.
	static void Load(){
		GameObject.scene.RemoveAll(o => !o.kept);
		loadedLevel = next;
		loadedLevelName = scenes[next].name;
		next = -1;
		int first = GameObject.scene.Count;
		scenes[loadedLevel].build();
		foreach(GameObject o in GameObject.scene.GetRange(first, GameObject.scene.Count - first))
			foreach(Component c in o.components.ToArray()) Send(c, "Awake");
	}
}

public class Time {
	public static float deltaTime;
}

public class Input {
	// The keys held down now.
	public static HashSet<string> held = new HashSet<string>();

	public static bool GetKey(string name){
		return held.Contains(name);
	}
}

public class Random {
	static System.Random generator = new System.Random();

	public static int Range(int min, int max){
		return generator.Next(min, max);
	}
}

// Saved progress: one "key=value" line a key in the file at path.
public class PlayerPrefs {
	public static string path = "PlayerPrefs.txt";

	static Dictionary<string, string> Read(){
		var values = new Dictionary<string, string>();
		if(File.Exists(path)) foreach(string line in File.ReadAllLines(path)) values[line.Split('=')[0]] = line.Split('=')[1];
		return values;
	}

	static void Set(string key, float value){
		var values = Read();
		values[key] = value.ToString(CultureInfo.InvariantCulture);
		File.WriteAllLines(path, values.Select(v => v.Key + "=" + v.Value));
	}

	public static float GetFloat(string key){
		string value;
		return Read().TryGetValue(key, out value) ? float.Parse(value, CultureInfo.InvariantCulture) : 0;
	}

	public static int GetInt(string key){
		return (int)GetFloat(key);
	}

	public static void SetFloat(string key, float value){
		Set(key, value);
	}

	public static void SetInt(string key, int value){
		Set(key, value);
	}
}

public class AudioSource : Behaviour {
	public float volume = 1;
	public bool playOnAwake;
	public bool isPlaying;

	public void Play(){
		isPlaying = true;
	}

	public void Stop(){
		isPlaying = false;
	}
}

public class SphereCollider : Component {
	public float radius = 0.5f;
}

public class Collision {
	public GameObject gameObject;
}

// Moves straight toward its destination at speed; no path finding.
public class NavMeshAgent : Behaviour {
	public float speed;
	Vector3? destination;

	public void SetDestination(Vector3 target){
		destination = target;
	}

	internal void Move(float deltaTime){
		if(destination == null) return;
		float left = Vector3.Distance(destination.Value, transform.position), step = speed * deltaTime;
		transform.position = left <= step ? destination.Value : transform.position + (destination.Value - transform.position) * (step / left);
	}
}
}
