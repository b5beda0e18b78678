// The start: plays the engine's part for the scripts of src/. It registers the assets (blank
// placeholders holding what the scripts use, a model shown as a text "model"), builds the scenes as
// the engine would load them, and turns each typed command into a player's act and one frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Example
{
	/// <summary>
	/// Printed at start, for an unknown command and after every failed command.
	/// </summary>
	const string Usage = "commands: click <method> [number|text] | type <name> | region EU|US|ASIA | hold <Horizontal|Vertical|Fire1> [value]"
		+ " | release <axis> | mouse <x> <y> | stick <Move|Atk> <h> <v> | platform LinuxPlayer|Android|IPhonePlayer | internet on|off | wait <seconds> | show";
	/// <summary>
	/// Set by the first Setup call, so later calls return at once and nothing is registered or
	/// added twice.
	/// </summary>
	static bool ready;
	/// <summary>
	/// Shop buttons by click key, "method" or "method arg", filled when room_shop is built; Click
	/// refuses a key whose button object is hidden.
	/// </summary>
	static readonly Dictionary<string, GameObject> buttons = new Dictionary<string, GameObject>();

	static void Main()
	{
		// Makes number text in the scripts and in Show (vector positions, "0.00" slider values)
		// use a dot as decimal point, whatever the machine's culture.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		// Setup registers the scene builders that Load looks up, so it has to come first; the
		// Frame after Load runs Start on the name scene before any command is read.
		Setup();
		Engine.Load("room_name");
		Engine.Frame();
		Console.WriteLine(Usage);
		// Reads commands until input ends (ReadLine gives null); a failing command is reported and
		// the loop goes on.
		for (string line; (line = Console.ReadLine()) != null;)
		{
			try
			{
				Do(line);
			}
			catch (Exception e)
			{
				// GetBaseException strips the TargetInvocationException that reflective calls wrap
				// around a script's error, so the script's own message is printed; a missing word,
				// where words[1] is out of range, also lands here.
				Console.WriteLine(e.GetBaseException().Message + "\n" + Usage);
			}
		}
	}

	public static void Do(string line)
	{
		// Split on single spaces: an empty line gives words[0] == "" and falls to the default
		// case, and a doubled space yields empty words.
		string[] words = line.Trim().Split(' ');
		// rest keeps every word after the command, so "type red fox" sets the name "red fox".
		string rest = string.Join(" ", words.Skip(1));
		switch (words[0])
		{
			case "click": Click(words[1], words.Length > 2 ? words[2] : null); break;
			case "type":
				// Fills the first input field of the scene, then presses SetName as the player
				// would; in a scene without an input field the [0] throws.
				Object.FindObjectsOfType<InputField>()[0].text = rest;
				Click("SetName", null);
				break;
			case "region":
				Dropdown dropdown = Object.FindObjectsOfType<Dropdown>()[0];
				// The option text must match exactly: "region US" selects index 1 of EU, US, ASIA.
				dropdown.value = dropdown.options.FindIndex(o => o.text == rest);
				Click("SetSvPhoton", null);
				break;
			// With no value the axis is held at full: "hold Fire1" sets 1, "hold Horizontal -0.5"
			// sets -0.5.
			case "hold": Input.axes[words[1]] = words.Length > 2 ? Number(words[2]) : 1; break;
			case "release": Input.axes.Remove(words[1]); break;
			case "mouse": Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0); break;
			// A stick left at (0, 0) reads as released, since GetJoystickState wants a distance
			// above 0.
			case "stick": UltimateJoystick.sticks[words[1]] = new Vector2(Number(words[2]), Number(words[3])); break;
			// The name must be spelled as in the usage line; an unknown name throws and Main
			// reports it.
			case "platform": Application.platform = Enum.Parse<RuntimePlatform>(rest); break;
			// Any word other than "off" counts as reachable.
			case "internet": Application.internetReachability = rest == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; break;
			// Runs frames until the game clock has moved that many seconds, so Invoke delays and
			// delayed Destroy calls come due.
			case "wait": Engine.Run(Number(rest)); break;
			// show runs its own frame and returns before the frame below, so it costs one frame,
			// not two.
			case "show":
				Engine.Frame();
				Show();
				return;
			default: Console.WriteLine(Usage); return;
		}
		// Every act is followed by a frame, so its effects are in place for the next command.
		string scene = Engine.scene;
		Engine.Frame();
		// a scene loaded at the end of the frame is started before the player can act in it
		if (Engine.scene != scene) Engine.Frame();
	}

	/// <summary>
	/// Parses "0.5" with a dot whatever culture the thread has.
	/// </summary>
	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	// A button runs the public method of that name on the scene's behaviours; a field or list it takes is
	// the scene's own. A button the scene shows as an object is there only while that object is shown.
	static void Click(string method, string arg)
	{
		GameObject button;
		// The key is method and argument, trimmed: "click SelectGun" looks up "SelectGun", "click
		// BtnGunRL -1" finds btnGunLeft. A key with no registered button skips the check and goes
		// straight to the search.
		if (!buttons.TryGetValue((method + " " + arg).Trim(), out button) || button.GetActive())
			foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
			{
				// DeclaredOnly keeps inherited public members such as Invoke or StartCoroutine
				// out; only methods the script class itself declares can be clicked.
				MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (m == null) continue;
				// Only the first parameter decides the argument; a method with none gets a null
				// argument array.
				Type type = m.GetParameters().Select(p => p.ParameterType).FirstOrDefault();
				// An int parameter parses the word ("click BtnGunRL -1" gives -1), a string
				// parameter gets it as typed, and any other type gets the first live component of
				// that type, so a Text parameter receives the first Text in the scene.
				m.Invoke(b, type == null ? null : new[] { type == typeof(int) ? (object)int.Parse(arg) : type == typeof(string) ? arg
					: Object.FindObjectsOfType<Component>().FirstOrDefault(type.IsInstanceOfType) });
				// Only the first behaviour declaring the method is called, in the order
				// FindObjectsOfType lists them.
				return;
			}
		// Reached when no live behaviour declares the method, or when its registered button is
		// hidden.
		Console.WriteLine("no button " + method + " here");
	}

	static void Show()
	{
		// The header names the scene and, when a main camera exists, its world position.
		var lines = new List<string> { "== " + Engine.scene + (Camera.main ? ", camera at " + Camera.main.transform.position : "") };
		// Each widget is listed with its hierarchy path; dropdowns further down show the selected
		// option's text.
		lines.AddRange(Object.FindObjectsOfType<Text>().Select(t => Path(t.transform) + ": " + t.text));
		lines.AddRange(Object.FindObjectsOfType<Slider>().Select(s => Path(s.transform) + ": " + s.value.ToString("0.00")));
		lines.AddRange(Object.FindObjectsOfType<InputField>().Select(f => Path(f.transform) + ": " + f.text));
		lines.AddRange(Object.FindObjectsOfType<Dropdown>().Select(d => Path(d.transform) + ": " + d.options[d.value].text));
		// Adjacent identical lines merge with a count: [a, a, b] prints "a (x2)" then "b"; equal
		// lines that are not neighbours stay separate.
		for (int i = 0, n; i < lines.Count; i += n)
		{
			for (n = 1; i + n < lines.Count && lines[i + n] == lines[i]; n++) { }
			Console.WriteLine(lines[i] + (n > 1 ? " (x" + n + ")" : ""));
		}
	}

	/// <summary>
	/// Builds the path root first, e.g. Player/canvas_uiname/txt_name for a fighter's name label.
	/// </summary>
	static string Path(Transform t) { return (t.parent == null ? "" : Path(t.parent) + "/") + t.gameObject.name; }

	static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
	{
		var g = new GameObject(name) { tag = tag };
		// worldPositionStays false keeps the local position at zero, so the child sits exactly on
		// its parent.
		if (parent != null) g.transform.SetParent(parent.transform, false);
		return g;
	}

	static T Add<T>(string name, GameObject parent = null) where T : Component, new() { return Make(name, parent).AddComponent<T>(); }

	static GameObject Label(string name, string text, bool active = true)
	{
		Text t = Add<Text>(name);
		t.text = text;
		t.gameObject.SetActive(active);
		return t.gameObject;
	}

	/// <summary>
	/// Player and AI01 share this body and differ only in tag and in what Setup adds afterwards:
	/// Player_Control for the player, AI = true for the bot.
	/// </summary>
	static GameObject Fighter(string name, string tag)
	{
		GameObject g = Make(name, null, tag);
		g.AddComponent<PhotonView>();
		g.AddComponent<Animator>();
		g.AddComponent<CharacterController>().radius = 1;
		Player_Status status = g.AddComponent<Player_Status>();
		status.player_hpmax = 100;
		status.mat = new[] { new Material { name = "red" }, new Material { name = "blue" } };
		Add<SkinnedMeshRenderer>("Body", g);
		status.canvas_uiname = Make("canvas_uiname", g);
		Add<Text>("txt_name", status.canvas_uiname);
		Add<Slider>("sliderHp", status.canvas_uiname);
		status.Gun = Make("Gun", g);
		status.Hat = Make("Hat", g);
		return g;
	}

	public static void Setup()
	{
		if (ready) return;
		ready = true;
		// Two blank entries put "Model" at layer index 2.
		LayerMask.layers.AddRange(new[] { "", "", "Model" });
		var data = new Scr_GameData { verPhoton = "1.0", SVPhoton = "EU" };
		// For i = 0, 1, 2: gun Atk 10, 25, 40, ammo 20, 15, 10, reload 0.2, 0.5, 0.8 s and price
		// 0, 100, 200 gold; hat price 0, 50, 100, so item 0 of each is free.
		for (int i = 0; i < 3; i++)
		{
			Player_Gun gun = Label("Gun" + i, "model").AddComponent<Player_Gun>();
			gun.Atk = 10 + 15 * i;
			gun.AmmMax = 20 - 5 * i;
			gun.reload_time = 0.2f + 0.3f * i;
			Add<MeshRenderer>("Mesh", gun.gameObject);
			// One muzzle point 1.5 units ahead of the gun along its local z.
			gun.make_gun = new[] { Make("make_gun", gun.gameObject) };
			gun.make_gun[0].transform.localPosition = new Vector3(0, 0, 1.5f);
			GameObject hat = Label("Hat" + i, "model");
			// Hat0 gets no Mesh child, so it has nothing to render.
			if (i > 0) Add<MeshRenderer>("Mesh", hat);
			// Asset takes each template and its children out of the live objects, so templates
			// never get Awake, Start or Update and only their copies play.
			Engine.Asset(gun.gameObject.name, gun.gameObject);
			Engine.Asset(hat.name, hat);
			data.itemGun_ALL.Add(new Scr_GameData.Item_Data { obj = gun.gameObject, price_gold = 100 * i });
			data.itemHat_ALL.Add(new Scr_GameData.Item_Data { obj = hat, price_gold = 50 * i });
		}
		Engine.Asset("GameSetting", data);
		GameObject player = Fighter("Player", "Player");
		player.AddComponent<Player_Control>().layer_floor = 1;
		Engine.Asset("Player", player);
		GameObject ai = Fighter("AI01", "AI");
		ai.GetComponent<Player_Status>().AI = true;
		Engine.Asset("AI01", ai);
		GameObject drop = Make("Item_Drop", null, "ItemDrop");
		Collider trigger = drop.AddComponent<Collider>();
		trigger.isTrigger = true;
		trigger.radius = 1;
		drop.AddComponent<PhotonView>();
		drop.AddComponent<ItemDrop>().model = Make("model", drop);
		Engine.Asset("Item_Drop", drop);
		GameObject amm = Make("Amm", null, "Amm");
		amm.AddComponent<ScrAmm>();
		amm.AddComponent<Rigidbody>();
		amm.AddComponent<Collider>().radius = 0.1f;
		Engine.Asset("Amm", amm);
		Engine.Asset("Cube", Add<ScrCube>("Cube").gameObject);
		Engine.Asset("CubeBlood", Add<ScrCube>("CubeBlood").gameObject);
		Engine.Asset("Sound_Gun", Make("Sound_Gun"));
		Engine.Asset("Amm_reload", Label("Amm_reload", "Reloading..."));

		// Each builder runs inside Engine.Load after the previous scene's objects are removed, and
		// its objects are awoken right after it returns.
		Engine.scenes["room_name"] = () =>
		{
			UI_Name ui = Add<UI_Name>("UI_Name");
			ui.inputName = Add<InputField>("InputName");
			ui.dropdown = Add<Dropdown>("Region");
			ui.dropdown.options = new[] { "EU", "US", "ASIA" }.Select(r => new Dropdown.OptionData(r)).ToList();
			ui.not_InterNet = Label("not_InterNet", "No internet connection", false);
			Add<Scr_Music>("Scr_Music").imgPid = Label("imgPid", "Sound off", false);
			Add<Scr_Rate>("Scr_Rate");
			Add<SceneLoader>("SceneLoader").panel_loading = Label("panel_loading", "Loading...", false);
			Add<donDes_Rewrad>("donDes_Rewrad");
		};
		Engine.scenes["room_shop"] = () =>
		{
			Shop_Player shop = Add<Shop_Player>("Shop_Player");
			shop.txt_Gold = Add<Text>("txt_Gold");
			shop.ShowGun = Make("ShowGun");
			shop.ShowHat = Make("ShowHat");
			shop.gun = Make("gun");
			shop.hat = Make("hat");
			foreach (GameObject preview in new[] { shop.ShowGun, shop.ShowHat, shop.gun, shop.hat }) preview.AddComponent<player_rotation>();
			// Keys carry the argument the shop method takes, so the two arrows of one row are told
			// apart by -1 and 1.
			buttons["BtnGunRL -1"] = shop.btnGunLeft = Label("btnGunLeft", "<");
			buttons["BtnGunRL 1"] = shop.btnGunRight = Label("btnGunRight", ">");
			buttons["BtnHatRL -1"] = shop.btnHatLeft = Label("btnHatLeft", "<");
			buttons["BtnHatRL 1"] = shop.btnHatRight = Label("btnHatRight", ">");
			// Select buttons start hidden, so a click on them is refused until they are shown.
			buttons["SelectGun"] = shop.btnSelectGun = Label("btnSelectGun", "Select", false);
			buttons["SelectHat"] = shop.btnSelectHat = Label("btnSelectHat", "Select", false);
			buttons["BtnBuyGun"] = shop.btnGunBuy = Label("btnGunBuy", "Buy");
			buttons["BtnBuyHat"] = shop.btnHatBuy = Label("btnHatBuy", "Buy");
			UIImg img = Add<UIImg>("UIImg");
			img.Camera = Add<Camera>("PreviewCamera");
			img.rawimg = Add<RawImage>("RawImage");
		};
		Engine.scenes["room_game"] = () =>
		{
			Add<ConnectGame>("ConnectGame").MapSize = new Vector2(20, 20);
			ControlMapTeam map = Add<ControlMapTeam>("ControlMapTeam");
			map.gameObject.AddComponent<PhotonView>();
			map.team_redMax = map.team_blueMax = 10;
			map.time_game = 300;
			UI_GameTeam team = Add<UI_GameTeam>("UI_GameTeam");
			team.panel_end = Make("panel_end");
			team.panel_end.SetActive(false);
			team.txt_kill = Add<Text>("txt_kill", team.panel_end);
			team.txt_gold = Add<Text>("txt_gold", team.panel_end);
			team.sliederRed = Add<Slider>("sliderRed");
			team.sliederBlue = Add<Slider>("sliderBlue");
			team.TextRedNum = Add<Text>("TextRedNum");
			team.TextBlueNum = Add<Text>("TextBlueNum");
			team.TineGame = Add<Text>("TimeGame");
			team.Log = Make("Log");
			UI_Player hud = Add<UI_Player>("UI_Player");
			hud.TxtAmm = Add<Text>("TxtAmm");
			hud.TxtKill = Add<Text>("TxtKill");
			hud.panel_reload = Make("panel_reload");
			Table table = Add<Table>("Table");
			table.top = 3;
			table.info_player_text = new[] { Add<Text>("Top1"), Add<Text>("Top2"), Add<Text>("Top3") };
			// The camera is a child of the FreeLookCam rig, which moves onto its target each
			// LateUpdate, so the view keeps this offset: 15 up, 10 behind, pitched 55° down.
			Camera cam = Add<Camera>("Main Camera", Add<FreeLookCam>("FreeLookCam").gameObject);
			// Camera.main looks for the MainCamera tag, so this is the camera Show and the scripts
			// see.
			cam.gameObject.tag = "MainCamera";
			cam.transform.localPosition = new Vector3(0, 15, -10);
			cam.transform.localRotation = Quaternion.Euler(55, 0, 0);
			// i = 0, 1 gives two spawn points per team at z -5 and 5, red at x -15 and blue at x
			// 15; ConnectGame picks one of its team's at random.
			for (int i = 0; i < 2; i++)
			{
				Make("RedSpawn", null, "Red").transform.position = new Vector3(-15, 0, 10 * i - 5);
				Make("BlueSpawn", null, "Blue").transform.position = new Vector3(15, 0, 10 * i - 5);
			}
			Label("UIControlPlayer", "joysticks Move and Atk").tag = "UIControlPlayer";
		};
	}
}
