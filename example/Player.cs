// The player: does the host's part for the game's scripts (shared/DESIGN.md). It registers the
// scenes and prefabs that Unity would load from files, runs frames and takes typed commands.
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Player
{
	/// <summary>
	/// Prints the first screen, then runs each input line as a command until standard input ends.
	/// </summary>
	public static void Main()
	{
		Console.Write(Start());
		string line;
		while ((line = Console.ReadLine()) != null)
			Console.Write(Command(line));
	}

	/// <summary>
	/// Scene builders must be in Engine.scenes before LoadLevel, which checks the name against
	/// them. The first frame then builds the splash scene, and the second runs Start and Update in
	/// it.
	/// </summary>
	public static string Start()
	{
		Application.platform = RuntimePlatform.Android;
		// Register takes the prefab out of the live objects, so it gets no Start or Update and
		// FindObjectsOfType skips it.
		Resources.Register("Prefabs/cell", Prefab<Cell>("cell"));
		Resources.Register("Prefabs/element", Prefab<Element>("element"));
		Engine.scenes["SplashScene"] = () => { Scene(); new GameObject("splash").AddComponent<SplashScene>(); };
		Engine.scenes["MainMenuScene"] = () => Scene();
		Engine.scenes["GameplayScene"] = () => Board(false);
		Engine.scenes["EditorScene"] = () => Board(true);
		Application.LoadLevel("SplashScene");
		Engine.Frame();
		Engine.Frame();
		return Screen();
	}

	static GameObject Prefab<T>(string name) where T : MonoBehaviour, new()
	{
		GameObject go = new GameObject(name);
		go.AddComponent<T>();
		go.AddComponent<BoxCollider>();
		return go;
	}

	/// <summary>
	/// With the stub's default pixelHeight, one pixel is 2*8/960 = 1/60 world unit, so 600 pixels
	/// span 10 units, matching the 10 by 16 ScreenExtents. At z -10 the camera's raycasts hit only
	/// colliders with z above -10.
	/// </summary>
	static Camera Scene()
	{
		GameObject camera = new GameObject("camera");
		camera.transform.localPosition = new Vector3(0, 0, -10);
		camera.AddComponent<tk2dCamera>().ScreenExtents = new Rect(-5, -8, 10, 16);
		Camera c = camera.AddComponent<Camera>();
		c.orthographicSize = 8;
		c.pixelWidth = 600;
		GameObject background = new GameObject("background");
		background.AddComponent<tk2dSprite>().CurrentSprite.untrimmedBounds.size = new Vector3(4, 4, 0);
		background.AddComponent<ScaleBackground>();
		return c;
	}

	/// <summary>
	/// Gameplay and editor share this 7 by 5 board, differing only in the editor flag and the play
	/// toggle's starting state.
	/// </summary>
	static void Board(bool editor)
	{
		MatrixController m = new GameObject("matrix").AddComponent<MatrixController>();
		m.camera = Scene();
		m.editor = editor;
		m.rowsCount = 7;
		m.columnsCount = 5;
		m.offset = 1;
		m.guiObject = new GameObject("gui");
		GUIScript gui = m.guiObject.AddComponent<GUIScript>();
		gui.hintsLabel = new GameObject("hints").AddComponent<tk2dTextMesh>();
		m.winLabel = new GameObject("win").AddComponent<tk2dTextMesh>();
		// The extents span y -8 to 8, so Screen omits this label, and the dialog at y 23, while
		// they stay outside them.
		m.winLabel.transform.localPosition = new Vector3(0, 12, -1);
		m.showAddObject = new GameObject("dialog");
		m.showAddObject.transform.localPosition = new Vector3(0, 23, -3);
		m.nameInput = new GameObject("name").AddComponent<tk2dUITextInput>();
		m.playSwitcher = new GameObject("play").AddComponent<tk2dUIToggleButton>();
		m.playSwitcher.IsOn = !editor;
		// GUIScript's OnEnable subscribes to these buttons. It still runs after they are set,
		// because components added during a scene build are woken only when the builder returns.
		Buttons(m);
		Buttons(gui);
	}

	// A button for each tk2dUIItem field, named after it: upArrow is "up", saveButton "save".
	static void Buttons(object owner)
	{
		foreach (FieldInfo f in owner.GetType().GetFields())
			if (f.FieldType == typeof(tk2dUIItem))
				f.SetValue(owner, new GameObject(f.Name.Replace("Arrow", "").Replace("Button", "")).AddComponent<tk2dUIItem>());
	}

	static T Find<T>() where T : Component
	{
		T[] found = UnityEngine.Object.FindObjectsOfType<T>();
		return found.Length > 0 ? found[0] : null;
	}

	// Runs a command, then one second of frames (more after "wait"), and returns the screen.
	public static string Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float seconds = 1;
		try
		{
			// An empty line makes words[0] throw. That, a bad number, or a missing cell or name is
			// caught and logged, and the frames still run.
			switch (words[0])
			{
				case "tap":
					Cell cell = Array.Find(UnityEngine.Object.FindObjectsOfType<Cell>(), c => c._columnId == int.Parse(words[1]) && c._rowId == int.Parse(words[2]));
					Input.mousePosition = Find<Camera>().WorldToScreenPoint(cell.transform.position);
					// Fire1 is cleared after the first frame, so only that frame's Update calls
					// see the tap.
					Input.buttonsDown.Add("Fire1");
					break;
				case "press": GameObject.Find(words[1]).GetComponent<tk2dUIItem>().Click(); break;
				// "type  my level " is trimmed, loses the four letters of the command word, and is
				// trimmed again to "my level".
				case "type": Find<tk2dUITextInput>().Text = line.Trim().Substring(4).Trim(); break;
				case "back": Input.keysUp.Add(KeyCode.Escape); break;
				case "wait": seconds += float.Parse(words[1], CultureInfo.InvariantCulture); break;
				case "scene": Application.LoadLevel(words[1]); break;
				default: return "commands: tap COL ROW, press NAME, type TEXT, back, wait SECONDS, scene NAME\n";
			}
		}
		catch (Exception e)
		{
			Debug.Log("cannot " + line + ": " + e.Message);
		}
		// deltaTime is 1/32, so one second runs 32 frames and "wait 0.5" runs 48.
		for (int i = 0; i < seconds / Time.deltaTime; i++)
			Engine.Frame();
		return Screen();
	}

	static string Screen()
	{
		StringBuilder s = new StringBuilder();
		s.AppendLine("scene: " + Application.loadedLevelName + "  background scale: " + Find<ScaleBackground>().transform.localScale);
		MatrixController m = Find<MatrixController>();
		if (m == null)
			return s.ToString();
		s.AppendLine("level: " + GameDataController.instance.level + "  hints: " + GUIScript.instance.hintsLabel.text + "  moves: " + m.movesCount);
		s.AppendLine("board, each cell: square type and direction, target type, arrow (v down, ^ up, < left, > right)");
		Cell[] cells = UnityEngine.Object.FindObjectsOfType<Cell>();
		Element[] elements = UnityEngine.Object.FindObjectsOfType<Element>();
		for (int row = 0; row < m.rowsCount; row++)
		{
			s.Append("row " + row + ":");
			for (int column = 0; column < m.columnsCount; column++)
			{
				// A cell prints the element type and arrow or "..", then the square type or "."
				// for 0, then the square's arrow. For example, element 2 moving up on a type 1
				// square pointing left gives " 2^1<".
				Cell c = Array.Find(cells, x => x._columnId == column && x._rowId == row);
				Element e = c == null ? null : Array.Find(elements, x => x.cellIndex == c.index);
				s.Append(" " + (e == null ? ".." : e.type + Arrow(e.moveType)));
				s.Append(c == null || c.type == 0 ? "." : c.type.ToString());
				s.Append(c == null ? "." : Arrow(c.direction));
			}
			s.AppendLine();
		}
		Rect screen = tk2dCamera.Instance.ScreenExtents;
		if (screen.Contains(m.winLabel.transform.position))
			s.AppendLine("win label: " + m.winLabel.text);
		if (screen.Contains(m.showAddObject.transform.position))
			s.AppendLine("ad dialog: more hints for an ad? [ok]");
		return s.ToString();
	}

	/// <summary>
	/// Directions 0 to 4 give ., v, ^, &lt; and &gt;; any other value makes Substring throw.
	/// </summary>
	static string Arrow(int direction)
	{
		return ".v^<>".Substring(direction, 1);
	}
}
