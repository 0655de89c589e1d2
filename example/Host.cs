// The host: it does Unity's part for the game's scripts. It registers the scenes and prefabs,
// runs frames of 1/30 s and turns the commands of standard input into input events.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
	/// <summary>
	/// Holds no state but the registered flag. Every command acts on the current scene through
	/// Engine and SceneManager, and Run follows most input commands with one Engine.Frame so the
	/// scripts handle the input before the next line is read.
	/// </summary>
	public static class Host
	{
		/// <summary>
		/// Guards Scenes.Register, which adds the menu, the loading scene, 45 level scenes and four
		/// prefabs to the registries.
		/// </summary>
		static bool registered;

		/// <summary>Registers the scenes in build order and the prefabs, once a process.</summary>
		public static void Register()
		{
			if (registered) return;
			registered = true;
			Scenes.Register();
		}

		public static void Start()
		{
			// The frame after loading lets the menu's scripts run once before the first command is
			// read.
			Register();
			SceneManager.Load("MenuUI");
			Engine.Frame();
		}

		public static void Wait(float seconds)
		{
			// With Time.deltaTime at 1/30 s, Wait(1) runs 30 frames and Wait(0.1) runs 3. A wait
			// under half a frame, such as 0.01 s (0.3 frames), rounds to 0 and runs none.
			int frames = (int)Math.Round(seconds / Time.deltaTime);
			for (int i = 0; i < frames; i++) Engine.Frame();
		}

		public static GameObject Find(string path)
		{
			GameObject go = Engine.FindPath(path);
			// A missing object is reported and returned as null, and each caller here checks for
			// that null.
			if (go == null) Console.WriteLine("not found: " + path);
			return go;
		}

		/// <summary>A touch reaches an active object whose collider, if it has one, is enabled.</summary>
		static GameObject Touchable(string path)
		{
			GameObject go = Find(path);
			if (go == null) return null;
			if (!go.activeInHierarchy) { Console.WriteLine("inactive: " + path); return null; }
			BoxCollider box = go.GetComponent<BoxCollider>();
			if (box != null && !box.enabled) { Console.WriteLine("not touchable: " + path); return null; }
			// UICamera's touch state is set before the message is sent, so handlers that read
			// currentTouch or lastHit see touch 0 at the object's screen point.
			UICamera.currentTouchID = 0;
			UICamera.currentCamera = Camera.main;
			// Without a main camera WorldToScreen cannot run, so the touch is placed at the screen
			// origin.
			UICamera.currentTouch.pos = Camera.main != null ? (Vector2)WorldToScreen(go.transform.position) : Vector2.zero;
			UICamera.lastHit = new RaycastHit { point = go.transform.position };
			return go;
		}

		/// <summary>The screen pixel of a world point, through the main camera.</summary>
		public static Vector3 WorldToScreen(Vector3 world)
		{
			Camera cam = Camera.main;
			// World units per pixel. An orthographic size of 5.4 on a 1080-pixel screen gives
			// 0.01, so a point 1 unit right of a camera at x 0 on a 1920-wide screen lands at 100
			// + 960 = 1060.
			float unit = cam.orthographicSize / (Screen.height / 2f);
			Vector3 p = cam.transform.position;
			// z is returned as 0, and the camera's rotation is not used.
			return new Vector3((world.x - p.x) / unit + Screen.width / 2f, (world.y - p.y) / unit + Screen.height / 2f, 0);
		}

		public static void Click(string path)
		{
			GameObject go = Touchable(path);
			if (go != null) go.SendMessage("OnClick");
		}

		public static void Press(string path, bool pressed)
		{
			GameObject go = Touchable(path);
			if (go != null) go.SendMessage("OnPress", pressed);
		}

		static void Gesture(string message, object gesture)
		{
			// Gestures go to the FingerGestures object, which BuildLevel gives a TouchManager.
			// Where no such object exists, the gesture is dropped after the not-found line.
			GameObject go = Find("FingerGestures");
			if (go != null) go.SendMessage(message, gesture);
		}

		/// <summary>A drag as FingerGestures reports it: started, updated a step a frame, ended.</summary>
		public static void Drag(float x1, float y1, float x2, float y2)
		{
			const int steps = 10;
			Vector2 last = new Vector2(x1, y1);
			Gesture("OnDrag", new DragGesture { Phase = ContinuousGesturePhase.Started, Position = last });
			for (int i = 1; i <= steps; i++)
			{
				Engine.Frame();
				// Each update moves a tenth of the way. For drag 0 0 100 50 the updates fall at
				// (10,5), (20,10) … (100,50), each with DeltaMove (10,5).
				Vector2 pos = new Vector2(x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps);
				Gesture("OnDrag", new DragGesture { Phase = ContinuousGesturePhase.Updated, Position = pos, DeltaMove = pos - last });
				last = pos;
			}
			// One more frame before Ended, and Run adds another after it, so a drag spans twelve
			// frames in all.
			Engine.Frame();
			Gesture("OnDrag", new DragGesture { Phase = ContinuousGesturePhase.Ended, Position = last });
		}

		public static void Tap(float x, float y)
		{
			Gesture("OnTap", new TapGesture { Position = new Vector2(x, y) });
		}

		public static void Pinch(float x, float y, float delta)
		{
			Vector2 pos = new Vector2(x, y);
			Gesture("OnPinch", new PinchGesture { Phase = ContinuousGesturePhase.Started, Position = pos });
			Engine.Frame();
			// The whole delta arrives in a single Updated, with Started and Ended each one frame
			// away.
			Gesture("OnPinch", new PinchGesture { Phase = ContinuousGesturePhase.Updated, Position = pos, Delta = delta });
			Engine.Frame();
			Gesture("OnPinch", new PinchGesture { Phase = ContinuousGesturePhase.Ended, Position = pos });
		}

		/// <summary>Places an object in the world, as the physics engine would move it.</summary>
		public static void Move(string path, float x, float y, float angle)
		{
			GameObject go = Find(path);
			if (go == null) return;
			// z is kept so the object's depth does not change. The angle is in degrees about z and
			// replaces any x and y rotation.
			go.transform.position = new Vector3(x, y, go.transform.position.z);
			go.transform.eulerAngles = new Vector3(0, 0, angle);
		}

		public static string Show(string path)
		{
			// Engine.FindPath is used rather than Find, so a missing object yields one result line
			// instead of an extra not-found line.
			GameObject go = Engine.FindPath(path);
			if (go == null) return path + ": not found";
			string s = path + ": " + (go.activeInHierarchy ? "active" : "inactive") + " " + go.transform.localPosition;
			UILabel label = go.GetComponent<UILabel>();
			if (label != null) s += " text=\"" + label.text + "\"";
			UISprite sprite = go.GetComponent<UISprite>();
			// The invariant culture makes 0.5 print with a dot in any locale.
			if (sprite != null) s += " sprite=" + sprite.spriteName + " fill=" + sprite.fillAmount.ToString(CultureInfo.InvariantCulture);
			UIWidget widget = go.GetComponent<UIWidget>();
			if (widget != null) s += " color=" + widget.color;
			UIProgressBar bar = go.GetComponent<UIProgressBar>();
			if (bar != null) s += " value=" + bar.value.ToString(CultureInfo.InvariantCulture);
			Camera cam = go.GetComponent<Camera>();
			if (cam != null) s += " size=" + cam.orthographicSize.ToString(CultureInfo.InvariantCulture);
			SkeletonAnimation skeleton = go.GetComponent<SkeletonAnimation>();
			if (skeleton != null) s += " skeleton=" + (skeleton.skeletonDataAsset != null ? skeleton.skeletonDataAsset.name : "none") + " animation=" + skeleton.AnimationName;
			return s;
		}

		/// <summary>
		/// Parses with dots in any locale; text that is not a number throws FormatException.
		/// </summary>
		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		/// <summary>The line after its first n words: a PATH may hold spaces.</summary>
		static string Rest(string line, int n)
		{
			// Splitting into at most n+1 parts keeps the last part whole: Rest("move 1 2 30 UI/My
			// Panel", 4) gives "UI/My Panel". A line with n words or fewer gives an empty string.
			string[] a = line.Trim().Split(new[] { ' ' }, n + 1, StringSplitOptions.RemoveEmptyEntries);
			return a.Length > n ? a[n].Trim() : "";
		}

		/// <summary>Runs one command line; false for an unknown command.</summary>
		public static bool Run(string line)
		{
			string[] a = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines starting with # are comments and count as known.
			if (a.Length == 0 || a[0].StartsWith("#")) return true;
			switch (a[0])
			{
				// Commands read their arguments by index, so a missing argument throws
				// IndexOutOfRangeException.
				case "load": SceneManager.Load(a[1]); Engine.Frame(); return true;
				case "wait": Wait(F(a[1])); return true;
				case "click": Click(Rest(line, 1)); Engine.Frame(); return true;
				case "press": Press(Rest(line, 1), true); Engine.Frame(); return true;
				case "release": Press(Rest(line, 1), false); Engine.Frame(); return true;
				case "drag": Drag(F(a[1]), F(a[2]), F(a[3]), F(a[4])); Engine.Frame(); return true;
				case "tap": Tap(F(a[1]), F(a[2])); Engine.Frame(); return true;
				case "pinch": Pinch(F(a[1]), F(a[2]), F(a[3])); Engine.Frame(); return true;
				// Enum.Parse is case-sensitive, so the name must match a KeyCode exactly, as in
				// key Escape.
				case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1])); Engine.Frame(); return true;
				// move takes x, y and angle before the path, so its path is the rest after four
				// words. Neither move nor show advances a frame.
				case "move": Move(Rest(line, 4), F(a[1]), F(a[2]), F(a[3])); return true;
				case "show": Console.WriteLine(Show(Rest(line, 1))); return true;
				case "pref":
					// A value is stored as an int when it parses as one: pref coins 100 sets an
					// int, pref name abc sets a string. pref with only a key just prints it.
					if (a.Length > 2)
					{
						int n;
						if (int.TryParse(a[2], out n)) PlayerPrefs.SetInt(a[1], n);
						else PlayerPrefs.SetString(a[1], a[2]);
					}
					Console.WriteLine(a[1] + " = " + PlayerPrefs.Show(a[1]));
					return true;
			}
			Console.WriteLine("unknown command: " + a[0]);
			return false;
		}
	}

	public static class Program
	{
		/// <summary>
		/// Runs commands until standard input ends. Run's result is not used, so an unknown command
		/// only prints a line.
		/// </summary>
		public static void Main()
		{
			Host.Start();
			string line;
			while ((line = Console.ReadLine()) != null) Host.Run(line);
		}
	}
}
