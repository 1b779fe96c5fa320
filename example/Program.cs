// The host's part of the game, done in code where Unity would load scene files: builds each level's
// objects, plays the keys read from standard input frame by frame and prints what the player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EZCameraShake;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each level's objects in code, then turns lines from standard input into held keys and
/// frame counts for the engine, and after each line prints every root object whose one-line
/// description changed or that went away. Start registers the four levels once. Level wraps each
/// build so that loading the level prints the scene name and clears the record of what was shown
/// before any objects are made. Play and Show share the frame counter and that record, and the
/// counter keeps rising across lines and levels.
/// </summary>
public static class Program {
	/// <summary>
	/// Frames run since the process began; it is never reset, so a level loaded later still prints
	/// the running count.
	/// </summary>
	static int frame;
	static Dictionary<GameObject, string> shown = new Dictionary<GameObject, string>();

	public static void Main(string[] args)
	{
		// Makes the numbers Show prints use a dot for decimals on any machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Start(args.Length > 0 ? args[0] : "Video");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Play(line);
		if (Engine.quit)
			Console.WriteLine("quit");
	}

	// Fills the level list, in build order, and loads the named level.
	public static void Start(string level)
	{
		// Levels are added only on the first call, so calling Start again, as each test does,
		// reloads without doubling the list; this order gives Video, Intro, 1 and 2 the indexes 0
		// to 3.
		if (Engine.levels.Count == 0)
		{
			Level("Video", Video);
			Level("Intro", () => Make("Title", 0, 0).AddComponent<AutoNextScene>().nextScene = "1");
			Level("1", One);
			Level("2", Two);
		}
		Engine.quit = false;
		Engine.Load(Engine.levels.FindIndex(l => l.name == level));
	}

	// One line of input: KeyCode names held and a number of frames (1 if none); then what changed.
	public static void Play(string line)
	{
		List<KeyCode> keys = new List<KeyCode>();
		int frames = 1;
		// The last number on a line sets the count: "RightArrow 20" holds RightArrow for 20
		// frames, an empty line runs one frame with no keys, and "0" runs none but still prints.
		foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			if (int.TryParse(word, out int n))
				frames = n;
			else if (Enum.TryParse(word, out KeyCode key))
				keys.Add(key);
			else
			{
				// One unknown word rejects the whole line before any frame runs.
				Console.WriteLine("no such key: " + word);
				return;
			}
		}
		// frame rises with f, so from frame 0 the line "RightArrow 20" prints its changes under
		// 20.
		for (int f = 0; f < frames && !Engine.quit; f++, frame++)
			Engine.Frame(keys);
		Dictionary<GameObject, string> now = new Dictionary<GameObject, string>();
		foreach (GameObject o in Engine.objects.Where(o => !o.transform.parent))
		{
			now[o] = Show(o);
			if (!shown.TryGetValue(o, out string old) || old != now[o])
				Console.WriteLine(frame + " " + now[o]);
		}
		// Because loading a level clears shown, the previous scene's objects are not reported
		// gone.
		foreach (GameObject o in shown.Keys.Except(now.Keys))
			Console.WriteLine(frame + " " + o.name + " gone");
		shown = now;
	}

	static string Show(GameObject o)
	{
		Vector3 p = o.transform.position;
		string s = $"{o.name} ({p.x:0.00}, {p.y:0.00})";
		if (o.transform.localScale.x < 0)
			s += " flipped";
		Text text = o.GetComponent<Text>();
		if (text && text.text != "")
			s += $" text \"{text.text}\"";
		Light light = o.GetComponent<Light>();
		if (light)
			s += " light " + light.intensity;
		Image image = o.GetComponent<Image>();
		if (image)
			s += " alpha " + image.color.a;
		Animator anim = o.GetComponent<Animator>();
		if (anim)
			s += (" anim " + anim.state).TrimEnd() + string.Concat(anim.parameters.Select(kv => $" {kv.Key}={kv.Value}"));
		AudioSource audio = o.GetComponent<AudioSource>();
		if (audio && audio.isPlaying)
			s += " playing " + audio.clip.name;
		return s;
	}

	static void Level(string name, Action build)
	{
		Engine.levels.Add((name, () => {
			Console.WriteLine("scene " + name);
			shown.Clear();
			build();
		}));
	}

	static GameObject Make(string name, float x, float y, string tag = "Untagged")
	{
		GameObject o = new GameObject(name) { tag = tag };
		o.transform.position = new Vector3(x, y, 0);
		return o;
	}

	static GameObject Box(string name, float x, float y, float width, float height, bool trigger, string tag = "Untagged")
	{
		GameObject o = Make(name, x, y, tag);
		BoxCollider2D box = o.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return o;
	}

	/// <summary>
	/// Every clip lasts 0.3 seconds, which is 15 frames at 0.02 seconds each.
	/// </summary>
	static AudioClip Clip(string name) => new AudioClip { name = name, length = 0.3f };

	static void Video()
	{
		GameObject screen = Make("Screen", 0, 0);
		screen.AddComponent<Renderer>().material.mainTexture = new MovieTexture { duration = 2 };
		screen.AddComponent<PlayVideo>();
	}

	// The ground, the player with his children, the camera, the controller, the platform, its target and the boss.
	static GameObject Common(Transform summonPrefab, float bossX)
	{
		int ground = LayerMask.NameToLayer("Ground");
		Box("Ground", 3, -3.5f, 40, 1, false).layer = ground;
		Box("Platform", 6, -3.25f, 2, 0.5f, false).layer = ground;
		Box("Boss", bossX, -2, 1.5f, 2, true, "Enemy").AddComponent<BossScript>();
		GameObject player = Box("player_placeholder", -8, -3, 0.8f, 1.6f, false, "Player");
		// An offset of 0.8, half the box's 1.6 height, puts the box's bottom at the object's
		// position, so landing on the ground, whose top is at -3, leaves the player at y -3.
		player.GetComponent<BoxCollider2D>().offset = new Vector2(0, 0.8f);
		player.transform.localScale = new Vector3(0.45f, 0.45f, 1);
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<Animator>();
		player.AddComponent<AudioSource>();
		// Position is set before the parent, so (0, -0.2) and (-2, 3) become local offsets scaled
		// by the player's 0.45; a negative x scale on the player puts PlayerFollow on the other
		// side.
		Make("groundCheck", 0, -0.2f).transform.parent = player.transform;
		Make("PlayerFollow", -2, 3).transform.parent = player.transform;
		PlayerControl control = player.AddComponent<PlayerControl>();
		control.walking = Clip("walking");
		control.levitationClip = Clip("levitation");
		control.summoning = Clip("summoning");
		control.initScale = 0.4f;
		control.summonPrefab = summonPrefab;
		control.platform = GameObject.Find("Platform");
		control.target = Make("PlatformTarget", 6, -1);
		GameObject camera = Make("Main Camera", 0, 0, "MainCamera");
		camera.AddComponent<SlightCameraFollow>().Player = player;
		camera.AddComponent<CameraShaker>();
		Make("GameController", 0, 0).AddComponent<GameController>();
		return player;
	}

	// An altar: a trigger with its own light and text; its fields are set by name, as a scene file sets them.
	static T Altar<T>(string name, float x, GameObject player, string keys) where T : MonoBehaviour, new()
	{
		GameObject o = Box(name, x, -1.5f, 2, 3, true);
		T altar = o.AddComponent<T>();
		// GetField finds public instance fields only, and a name the type lacks is skipped, so one
		// list serves every altar type. Each letter of keys becomes the KeyCode of that name, e.g.
		// "DEM" gives D, E, M.
		string[] fields = { "ritualSequence", "ritualText", "projectedLight", "failClip", "successClip", "Player" };
		object[] values = { keys.Select(k => Enum.Parse<KeyCode>(k.ToString())).ToArray(), o.AddComponent<Text>(), o.AddComponent<Light>(), Clip("fail"), Clip("success"), player };
		for (int i = 0; i < fields.Length; i++)
			typeof(T).GetField(fields[i])?.SetValue(altar, values[i]);
		return altar;
	}

	static void One()
	{
		GameObject prefab = new GameObject("DemonFriend");
		// Taking the prefab out of the scene's list keeps it from getting messages, collisions or
		// being printed; only its copies from Instantiate join the scene.
		Engine.objects.Remove(prefab);
		prefab.transform.localScale = new Vector3(0.4f, 0.4f, 1);
		prefab.AddComponent<DemonFriendControl>();
		GameObject player = Common(prefab.transform, 8);
		Altar<AlterScript>("SummonAltar", -4, player, "DEM");
		Altar<AlterScriptDispell>("DispellAltar", 2, player, "BAN");
		Box("Exit", 14, -1.5f, 1, 3, true).AddComponent<SceneChange>().nextScene = "2";
	}

	static void Two()
	{
		GameObject player = Common(null, 6);
		Altar<AlterScript>("SummonAltar", -4, player, "RISE");
		AlterScriptAccept accept = Altar<AlterScriptAccept>("AcceptAltar", 0, player, "OK");
		accept.Anguish = Slammer("Anguish", -10);
		accept.Chicky = Slammer("Chicky", 12);
		GameObject overlay = Make("Overlay", 0, 0, "Overlay");
		Image image = overlay.AddComponent<Image>();
		image.color = Color.clear;
		overlay.AddComponent<BloomOut>().overlay = image;
	}

	static GameObject Slammer(string name, float x)
	{
		GameObject o = Box(name, x, 2, 1, 1, true);
		// Boss must already exist, which holds because Common runs first.
		o.AddComponent<Slam>().finalPoint = GameObject.Find("Boss").transform;
		return o;
	}
}
