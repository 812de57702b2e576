// The host's part, in place of Unity: builds the scenes, sends the player's commands to the scripts, runs frames and prints what a player would see.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public static class Game
{
	public static string level;
	public static PlayArea play;
	public static GameObject car, skid;
	public static WheelAlignment wheel;
	public static AudioSource siren;
	/// <summary>
	/// Objects made by the static constructor; Load destroys every GameObject not in this snapshot,
	/// so the camera, sound and ad objects last across scene changes.
	/// </summary>
	static GameObject[] persistent;

	/// <summary>
	/// The snapshot is taken before Load("Splash"), so the splash menu is not kept across loads.
	/// </summary>
	static Game()
	{
		var cam=new GameObject("Main Camera"){tag="MainCamera"};
		cam.AddComponent<Camera>();
		var sound=new GameObject("ForSound").AddComponent<BGSound>();
		sound.sironSound=siren=sound.gameObject.AddComponent<AudioSource>();
		sound.buttonSound=sound.gameObject.AddComponent<AudioSource>();
		new GameObject("ForAdd").AddComponent<GoogleMobileAdsDemoScript>();
		persistent=GameObject.all.ToArray();
		Load("Splash");
	}

	/// <summary>
	/// Builds an inactive parent holding the given number of empty CheckPoint children, so
	/// GameObject.Find skips them until a script activates the group.
	/// </summary>
	static Transform Group(string name,int checkPoints)
	{
		var group=new GameObject(name);
		for(int i=0;i<checkPoints;i++)
			new GameObject("CheckPoint").transform.parent=group.transform;
		group.SetActive(false);
		return group.transform;
	}

	/// <summary>
	/// Destroys the current scene at once and builds objects only for Splash and Loading, so other
	/// names give an empty scene. It then runs one 0.02-second frame so the new scripts' Start has
	/// run.
	/// </summary>
	public static void Load(string name)
	{
		foreach(var g in GameObject.all.Except(persistent).ToList())
			UnityEngine.Object.DestroyImmediate(g);
		level=Application.loadedLevelName=name;
		play=null;
		if(name=="Splash")
			new GameObject("Menu").AddComponent<choosecar>();
		if(name=="Loading")
		{
			car=new GameObject("Car"){tag="Player"};
			car.AddComponent<RCCCarControllerV2>();
			car.AddComponent<DriveMe>();
			car.AddComponent<Rigidbody>();
			var collider=new GameObject("WheelCollider").AddComponent<WheelCollider>();
			collider.steerAngle=15;
			collider.rpm=50;
			wheel=new GameObject("Wheel").AddComponent<WheelAlignment>();
			wheel.correspondingCollider=collider;
			skid=new GameObject("SkidMark");
			skid.AddComponent<destroytimeskid>().destryAfter=1;
			play=new GameObject("PlayArea").AddComponent<PlayArea>();
			// Each public Texture field gets a texture named after it, and each Behaviour-typed
			// field gets a component on a new object of that name, so canvases appear by field
			// name in State.
			foreach(var f in typeof(PlayArea).GetFields())
			{
				if(f.FieldType==typeof(Texture))
					f.SetValue(play,new Texture{name=f.Name});
				else if(f.FieldType.IsSubclassOf(typeof(Behaviour)))
					f.SetValue(play,new GameObject(f.Name).AddComponent(f.FieldType));
			}
			play.lowFuleCanvas.enabled=false;
			play.levelGroup=Enumerable.Range(1,5).Select(i=>Group("Level"+i,3)).ToArray();
			play.freeGroup=new[]{Group("FreeMode",0)};
			play.CarPositionTime=new[]{new Vector3(12,0,40)};
		}
		Engine.Frame(0.02f);
	}

	// One command: "wait S" runs frames for S seconds; any other word goes to the scene's behaviours as SendMessage would.
	public static bool Do(string command)
	{
		var words=command.Split(' ');
		if(words[0]=="wait")
		{
			// For example, "wait 2.5" gives 125 frames. Rounding rather than casting keeps a
			// quotient just under a whole number from losing a frame, and zero or negative times
			// run none.
			for(int i=(int)Math.Round(double.Parse(words[1])/0.02);i>0;i--)
				Engine.Frame(0.02f);
			return true;
		}
		// Cleared so a LoadLevel from any handler is seen afterwards; the reload waits until every
		// matching behaviour has run.
		Application.loadedLevelName=null;
		bool found=false;
		foreach(var b in GameObject.all.SelectMany(g=>g.GetComponents<MonoBehaviour>()).ToList())
		{
			var method=Engine.Method(b,command);
			if(method==null)
				continue;
			found=true;
			// Started rather than invoked, so it runs up to its first yield now and later frames
			// resume it.
			if(method.ReturnType==typeof(IEnumerator))
				b.StartCoroutine(command);
			else
				method.Invoke(b,null);
		}
		if(Application.loadedLevelName!=null)
			Load(Application.loadedLevelName);
		return found;
	}

	public static string State()
	{
		string shown=$"level={level} coins={PlayerPrefs.GetInt("MainCoin")} siren={(siren.isPlaying?"on":"off")} timeScale={Time.timeScale}";
		if(!play)
			return shown;
		var canvases=GameObject.all.Select(g=>g.GetComponent<Canvas>()).Where(c=>c&&c.enabled).Select(c=>c.name);
		var animations=GameObject.all.Select(g=>g.GetComponent<Animation>()).Where(a=>a&&a.playing!=null).Select(a=>a.playing);
		// The checkpoint value is the index of the first active level checkpoint, or -1 when none
		// is active or levelPoint is unset.
		return shown+$" canvas={string.Join(",",canvases)} timer={play.timeText.text} fuel={play.fuleImage.fillAmount:F4}"
			+$" steer={car.GetComponent<RCCCarControllerV2>().isSteerControl} flying={car.GetComponent<DriveMe>().IsFlyCar} velocity={car.GetComponent<Rigidbody>().velocity}"
			+$" checkpoint={Array.FindIndex(play.levelPoint??new Transform[0],t=>t.gameObject.activeSelf)} star={play.starImage.texture?.name}"
			+$" animation={string.Join(",",animations)} wheel={wheel.transform.forward} skid={(skid?"there":"gone")}";
	}

	public static void Main()
	{
		Console.WriteLine(State());
		// Blank lines only reprint the state; the loop ends with the input.
		for(string line;(line=Console.ReadLine())!=null;)
		{
			if(line.Trim()!=""&&!Do(line.Trim()))
				Console.WriteLine("unknown command: "+line.Trim());
			Console.WriteLine(State());
		}
	}
}
