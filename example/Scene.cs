// The host's part, as the engine would do it with the scene and the prefabs that the game doesn't
// hold: builds them with the engine stand-in's calls, runs frames, feeds input and prints the screen
// as text. Program.cs and the tests both drive the game through it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Scene
{
	public static GameObject GameController;
	public static Camera Viewport;
	public static int Frame;

	/// <summary>
	/// Each command word maps to an input axis and the value held on it, e.g. "left" holds
	/// Horizontal at -1.
	/// </summary>
	static readonly Dictionary<string, KeyValuePair<string, float>> Arrows = new Dictionary<string, KeyValuePair<string, float>>
	{
		{ "up", new KeyValuePair<string, float>("Vertical", 1) },
		{ "down", new KeyValuePair<string, float>("Vertical", -1) },
		{ "left", new KeyValuePair<string, float>("Horizontal", -1) },
		{ "right", new KeyValuePair<string, float>("Horizontal", 1) },
	};

	/// <summary>
	/// Print looks sprite names up with the indexer, so a shown sprite whose name is missing here
	/// throws KeyNotFoundException.
	/// </summary>
	static readonly Dictionary<string, char> Sprites = new Dictionary<string, char>
	{
		{ "brick", 'B' }, { "beton", '#' }, { "water", '~' }, { "water_up", '~' }, { "water_down", '~' },
		{ "bridge", '=' }, { "crater", 'o' }, { "bush", '*' }, { "eagle0", 'E' },
		{ "green_up0", '^' }, { "green_right0", '>' }, { "green_down0", 'v' }, { "green_left0", '<' },
	};

	/// <summary>
	/// The scene: a UI root with the field's background, the view and game controllers, and a main
	/// camera at 1 unit a pixel that shows the whole field (cell centres from (24,-24) to (264,-264)).
	/// </summary>
	public static void Build(bool android, bool debug)
	{
		// A second Build leaves no object of the first scene alive; the tests check this on a
		// cell.
		Engine.Reset();
		Frame = 0;
		Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
		// 288 pixels is the 11 cells of 24 units plus a 12-unit margin on each side.
		Screen.width = Screen.height = 288;

		var root = new GameObject().transform;
		var view = new GameObject().AddComponent<MazeGameViewController>();
		view.root = root;
		view.Background = Child(root).AddComponent<UITiledSprite>();

		var cell = new GameObject { tag = "Cell" };
		cell.AddComponent<Collider>();
		var cellView = cell.AddComponent<MazeFieldCellViewController>();
		cellView.controller = cell.AddComponent<MazeFieldCell>();
		cellView.sprite = Child(cell.transform).AddComponent<UISprite>();
		// Every prefab is complete before it is stored, so each copy made from it carries all of
		// its parts.
		Resources.Store("Prefabs/Cell", cell);

		var shot = new GameObject();
		shot.AddComponent<Collider>();
		shot.AddComponent<TankProjectile>();
		shot.AddComponent<UISprite>();
		Resources.Store("Prefabs/Projectile", shot);

		var tank = new GameObject();
		var tankController = tank.AddComponent<TankController>();
		var tankView = tank.AddComponent<TankViewController>();
		tankController.viewController = tankView;
		tankController.ProjectilePrefab = shot;
		tankView.controller = tankController;
		tankView.sprite = Child(tank.transform).AddComponent<UISprite>();
		Child(tank.transform).AddComponent<Collider>().tag = "Tank";
		Resources.Store("Prefabs/Tank", tank);

		GameController = new GameObject();
		GameController.AddComponent<MazeGameController>();
		var main = new GameObject { tag = "MainCamera" };
		// The camera sits at the field's centre. An orthographic size of 144 shows 288 units top
		// to bottom, which is one unit a pixel on a 288-pixel screen.
		main.transform.localPosition = new Vector3(144, -144, -10);
		main.AddComponent<Camera>().orthographicSize = 144;

		// This is cleared on every build so that Print never reports a camera left over from an
		// earlier debug build.
		Viewport = null;
		if (debug)
		{
			new GameObject().AddComponent<FieldDebug>();
			var viewport = new GameObject();
			Viewport = viewport.AddComponent<Camera>();
			var viewportController = viewport.AddComponent<UIViewport>();
			// The field's top-left and bottom-right corners.
			viewportController.topLeft = Child(root).transform;
			// Half a cell outside the first centre: 24 - 12.
			viewportController.topLeft.localPosition = new Vector3(12, -12, 0);
			viewportController.bottomRight = Child(root).transform;
			// Half a cell outside the last centre: 264 + 12.
			viewportController.bottomRight.localPosition = new Vector3(276, -276, 0);
		}
	}

	static GameObject Child(Transform parent)
	{
		var child = new GameObject();
		child.transform.parent = parent;
		return child;
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; ++i)
		{
			Engine.RunFrame();
			++Frame;
		}
	}

	/// <summary>
	/// Runs one command; false for a line that is none.
	/// </summary>
	public static bool Run(string line)
	{
		// Runs of spaces count as one, so "up  3" is still a command.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int count;
		float x, y;
		// A count of zero or less runs no frames but still counts as a command.
		if (words.Length == 2 && Arrows.TryGetValue(words[0], out var arrow) && int.TryParse(words[1], out count))
		{
			Input.SetAxis(arrow.Key, arrow.Value);
			Frames(count);
			// The axis is released afterwards, so input never carries over into the next command.
			Input.SetAxis(arrow.Key, 0);
		}
		else if (words.Length == 2 && words[0] == "wait" && int.TryParse(words[1], out count))
		{
			Frames(count);
		}
		else if (words.Length == 4 && words[0] == "tilt" && Number(words[1], out x) && Number(words[2], out y) && int.TryParse(words[3], out count))
		{
			Input.acceleration = new Vector3(x, y, 0);
			Frames(count);
			// Tilt is reset the same way, so a later command starts level.
			Input.acceleration = Vector3.zero;
		}
		else if (line.Trim() == "fire")
		{
			// The key is down for exactly one frame.
			Input.SetKeyDown(KeyCode.Space, true);
			Frames(1);
			Input.SetKeyDown(KeyCode.Space, false);
		}
		else if (line.Trim() == "shoot")
		{
			GameController.SendMessage("Shoot", SendMessageOptions.DontRequireReceiver);
			Frames(1);
		}
		else
		{
			return false;
		}
		return true;
	}

	static bool Number(string word, out float value)
	{
		// Invariant culture, so "-0.5" parses the same in every locale.
		return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	public static void Print(TextWriter output)
	{
		var field = MazeGameController.Field;
		// Rows are indexed [y][x], while the field's cells are [x][y].
		var rows = new char[field.Height][];
		for (int y = 0; y < field.Height; ++y)
		{
			rows[y] = new char[field.Width];
			for (int x = 0; x < field.Width; ++x)
			{
				var sprite = field.Cells[x][y].GetComponent<MazeFieldCellViewController>().sprite;
				// A cell with its sprite disabled prints as '.'.
				rows[y][x] = sprite.enabled ? Sprites[sprite.spriteName] : '.';
			}
		}
		foreach (var tank in Engine.Find<TankController>())
		{
			// Tanks are drawn over their cells. The player shows its heading sprite and every
			// other tank shows 'T'.
			rows[tank.atCell.Y][tank.atCell.X] = tank.tag == "Player" ? Sprites[tank.viewController.sprite.spriteName] : 'T';
		}
		var origin = MazeField.GetCellCoords(0, 0);
		foreach (var shot in Engine.Find<TankProjectile>())
		{
			// A shot goes to its nearest cell. Math.Round rounds halves to even, so a shot exactly
			// between two cells can land either side.
			int x = (int)Math.Round((shot.transform.localPosition.x - origin.x) / MazeField.FieldCellWidth);
			// World y falls as rows rise, so the difference is taken the other way round.
			int y = (int)Math.Round((origin.y - shot.transform.localPosition.y) / MazeField.FieldCellHeight);
			// A shot outside the field is left off the grid.
			if (x >= 0 && x < field.Width && y >= 0 && y < field.Height) rows[y][x] = '+';
		}
		output.WriteLine("frame " + Frame);
		foreach (var row in rows)
		{
			output.WriteLine(row);
		}
		GUI.drawn.ForEach(output.WriteLine);
		if (Viewport != null)
		{
			// Invariant formatting keeps the decimal point the same in every locale.
			output.WriteLine(FormattableString.Invariant($"viewport {Viewport.rect.x} {Viewport.rect.y} {Viewport.rect.width} {Viewport.rect.height} size {Viewport.orthographicSize}"));
		}
	}
}
