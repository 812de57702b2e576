// Stand-in for the Unity engine: holds the state that the scripts set and read and runs frames (Engine.Frame); no physics, rendering or audio.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		bool destroyed;
		float destroyAt=-1;
		static List<Object> pending=new List<Object>();
		public static implicit operator bool(Object o)=>o!=null&&!o.destroyed;
		public static void Destroy(Object o,float delay=0)
		{
			if(o.destroyAt<0){o.destroyAt=Time.time+delay; pending.Add(o);}
		}
		public static void DestroyImmediate(Object o)
		{
			o.destroyed=true;
			// Only this object and its components are marked destroyed, and its child GameObjects
			// stay in the list, whereas Unity destroys children with their parent.
			if(o is GameObject g){GameObject.all.Remove(g); foreach(var c in g.components) c.destroyed=true;}
		}
		internal static void DestroyDue()
		{
			foreach(var o in pending.Where(o=>o.destroyAt<=Time.time).ToList()){pending.Remove(o); DestroyImmediate(o);}
		}
	}
	public class GameObject : Object
	{
		public static List<GameObject> all=new List<GameObject>();
		internal List<Component> components=new List<Component>();
		public string tag="Untagged";
		public bool activeSelf=true;
		public Transform transform;
		public GameObject(string name){this.name=name; all.Add(this); transform=AddComponent<Transform>();}
		public bool activeInHierarchy=>activeSelf&&(transform.parent==null||transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value)=>activeSelf=value;
		public Component AddComponent(Type type)
		{
			var c=(Component)Activator.CreateInstance(type);
			c.gameObject=this; c.name=name; components.Add(c);
			return c;
		}
		public T AddComponent<T>() where T:Component=>(T)AddComponent(typeof(T));
		public T GetComponent<T>()=>components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>()=>components.OfType<T>().ToArray();
		public static GameObject Find(string name)=>all.FirstOrDefault(g=>g.name==name&&g.activeInHierarchy);
		public static GameObject FindWithTag(string tag)=>all.FirstOrDefault(g=>g.tag==tag&&g.activeInHierarchy);
		public static GameObject FindGameObjectWithTag(string tag)=>FindWithTag(tag);
	}
	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform=>gameObject.transform;
		public T GetComponent<T>()=>gameObject.GetComponent<T>();
		/// <summary>
		/// Takes at most one matching component per object, where Unity returns all matching
		/// components on each object.
		/// </summary>
		public T[] GetComponentsInChildren<T>()=>transform.Tree().Select(t=>t.GetComponent<T>()).Where(c=>c!=null).ToArray();
	}
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation=Quaternion.identity;
		List<Transform> children=new List<Transform>();
		Transform parentTransform;
		public Transform parent{get=>parentTransform; set{parentTransform?.children.Remove(this); parentTransform=value; value?.children.Add(this);}}
		public Vector3 forward=>rotation*new Vector3(0,0,1);
		internal IEnumerable<Transform> Tree()=>children.Where(c=>c.gameObject.activeSelf).SelectMany(c=>c.Tree()).Prepend(this);
	}
	public class Behaviour : Component { public bool enabled=true; }
	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public void StartCoroutine(string methodName)
		{
			var routine=new Engine.Routine{owner=this, name=methodName, steps=(IEnumerator)Engine.Method(this,methodName).Invoke(this,null)};
			Engine.routines.Add(routine);
			routine.Step();
		}
		public void StopCoroutine(string methodName)
		{
			foreach(var r in Engine.routines.Where(r=>r.owner==this&&r.name==methodName)) r.stopped=true;
		}
	}
	// The frame loop, in place of the engine's.
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner; public string name; public IEnumerator steps; public float at; public bool stopped;
			public void Step()
			{
				// A coroutine ends here only when its owner is destroyed or it is stopped by name;
				// Unity also stops it when its GameObject is deactivated.
				if(stopped||!owner||!steps.MoveNext()) stopped=true;
				else at=steps.Current is WaitForSeconds w?Time.time+w.seconds:0;
			}
		}
		internal static List<Routine> routines=new List<Routine>();
		/// <summary>
		/// DeclaredOnly means a Start or Update defined only in a base class is never found,
		/// whereas Unity also calls inherited ones.
		/// </summary>
		public static MethodInfo Method(object target,string name)=>target.GetType().GetMethod(name,BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.DeclaredOnly);
		public static void Frame(float dt)
		{
			Time.deltaTime=dt*Time.timeScale;
			Time.time+=Time.deltaTime;
			foreach(var b in GameObject.all.Where(g=>g.activeInHierarchy).SelectMany(g=>g.GetComponents<MonoBehaviour>()).ToList())
			{
				if(!b||!b.enabled) continue;
				if(!b.started){b.started=true; Method(b,"Start")?.Invoke(b,null);}
				Method(b,"Update")?.Invoke(b,null);
			}
			foreach(var r in routines.ToList()) if(r.at<=Time.time) r.Step();
			routines.RemoveAll(r=>r.stopped);
			Object.DestroyDue();
		}
	}
	public static class Time { public static float timeScale=1, deltaTime, time; }
	public static class PlayerPrefs
	{
		static Dictionary<string,int> values=new Dictionary<string,int>();
		/// <summary>
		/// Values live only in memory for the process; Unity's PlayerPrefs keep them on disk
		/// between runs.
		/// </summary>
		public static int GetInt(string key)=>values.GetValueOrDefault(key);
		public static void SetInt(string key,int value)=>values[key]=value;
	}
	public static class Application
	{
		public static string loadedLevelName;
		/// <summary>
		/// Only records the name and leaves loading to the caller, whereas Unity loads the scene
		/// itself.
		/// </summary>
		public static void LoadLevel(string name)=>loadedLevelName=name;
	}
	public static class Random { static System.Random random=new System.Random(); public static int Range(int min,int max)=>random.Next(min,max); }
	public static class Debug { public static void Log(object message)=>Console.WriteLine(message); }
	public class WaitForSeconds { public float seconds; public WaitForSeconds(float seconds){this.seconds=seconds;} }
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x,float y,float z){this.x=x; this.y=y; this.z=z;}
		public static Vector3 operator+(Vector3 a,Vector3 b)=>new Vector3(a.x+b.x,a.y+b.y,a.z+b.z);
		public static Vector3 operator*(Vector3 a,float d)=>new Vector3(a.x*d,a.y*d,a.z*d);
		public override string ToString()=>$"({x:F1}, {y:F1}, {z:F1})";
	}
	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x,float y,float z,float w){this.x=x; this.y=y; this.z=z; this.w=w;}
		public static Quaternion identity=>new Quaternion(0,0,0,1);
		static Quaternion Axis(float x,float y,float z,float degrees)
		{
			float s=(float)Math.Sin(degrees*Math.PI/360);
			return new Quaternion(x*s,y*s,z*s,(float)Math.Cos(degrees*Math.PI/360));
		}
		public static Quaternion Euler(float x,float y,float z)=>Axis(0,1,0,y)*Axis(1,0,0,x)*Axis(0,0,1,z);
		public static Quaternion operator*(Quaternion a,Quaternion b)=>new Quaternion(
			a.w*b.x+a.x*b.w+a.y*b.z-a.z*b.y, a.w*b.y-a.x*b.z+a.y*b.w+a.z*b.x,
			a.w*b.z+a.x*b.y-a.y*b.x+a.z*b.w, a.w*b.w-a.x*b.x-a.y*b.y-a.z*b.z);
		public static Vector3 operator*(Quaternion q,Vector3 v)
		{
			var p=q*new Quaternion(v.x,v.y,v.z,0)*new Quaternion(-q.x,-q.y,-q.z,q.w);
			return new Vector3(p.x,p.y,p.z);
		}
	}
	public class Camera : Behaviour { public static Camera main=>GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>(); }
	public class AudioListener : Behaviour {}
	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		public void Play()=>isPlaying=true;
		public void Stop()=>isPlaying=false;
	}
	public class WheelCollider : Component { public float steerAngle, rpm; }
	public class Rigidbody : Component { public Vector3 velocity; public bool useGravity=true; }
	public class Texture : Object {}
	public class Animation : Behaviour
	{
		public string playing;
		public void Play(string animation)=>playing=animation;
		public bool IsPlaying(string animation)=>playing==animation;
	}
	public class Canvas : Behaviour {}
}

namespace UnityEngine.UI
{
	public class Button : Behaviour {}
	public class RawImage : Behaviour { public Texture texture; }
	public class Image : Behaviour { public float fillAmount=1; }
	public class Text : Behaviour { public string text; }
}
