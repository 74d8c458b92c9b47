using System;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;
using Tile = MazeFieldCell.TileType;
using Shot = MazeFieldCell.ProjectileBehaviour;
using Heading = TankController.DirectionEnum;

// Each test builds the program's own scene (example/Scene.cs), runs its first frame, then drives it
// with the program's commands. The engine stand-in is static, so the tests run one at a time.
public class GameTests
{
	static TankController Start(bool android = false, bool debug = false)
	{
		Scene.Build(android, debug);
		Scene.Frames(1);
		// This throws unless exactly one tank is the player.
		return Engine.Find<TankController>().Single(t => t.tag == "Player");
	}

	static MazeFieldCell Cell(int x, int y)
	{
		return MazeGameController.Field.Cells[x][y];
	}

	static void Run(params string[] commands)
	{
		foreach (var command in commands) Assert.True(Scene.Run(command));
	}

	static (int, int) At(TankController tank)
	{
		return (tank.atCell.X, tank.atCell.Y);
	}

	static float OffCentre(TankController tank)
	{
		return Vector2.Distance(MazeField.GetCellCoords(tank.atCell.X, tank.atCell.Y), tank.transform.localPosition);
	}

	[Fact]
	public void StartBuildsTheFieldAndPlacesTheTanks()
	{
		Start();
		var earlier = Cell(0, 0);
		Assert.Equal((11, 11), (MazeGameController.Field.Width, MazeGameController.Field.Height));
		Assert.Equal("eagle0", Cell(5, 10).GetComponent<MazeFieldCellViewController>().sprite.spriteName);
		var tanks = Engine.Find<TankController>();
		Assert.Equal(new[] { "Player 3 10", "Enemy 0 1", "Enemy 0 5", "Enemy 0 9" }, tanks.Select(t => t.tag + " " + t.atCell.X + " " + t.atCell.Y));
		Assert.All(tanks, t => Assert.Equal("green_up0", t.viewController.sprite.spriteName));
		Assert.All(tanks, t => Assert.Equal(0, OffCentre(t)));
		Assert.Equal(121, Engine.Find<MazeFieldCell>().Count);

		Start();
		// The second build has destroyed the first build's cell, so its gameObject tests false.
		Assert.False(earlier.gameObject);
	}

	[Fact]
	public void ArrowsDriveThePlayerAndItsSpriteFollows()
	{
		var tank = Start();
		Assert.NotNull(tank.GetComponent<TankKeyboardController>());
		// This opens the cell above the player at (3,10) and the one to its left.
		Cell(3, 9).Tile = Tile.None;
		Cell(2, 9).Tile = Tile.None;
		Run("up 21");
		Assert.Equal((3, 9), At(tank));
		Run("left 1");
		Assert.Equal("green_left0", tank.viewController.sprite.spriteName);
		// A frame of movement covers 0.96 units.
		Assert.Equal(MazeField.GetCellCoords(3, 9).x - 0.96f, tank.transform.localPosition.x, 3);
	}

	[Fact]
	public void MoveTurnsOnlyNearACentreReversesAndStopsAtTheEdgeAndAtWalls()
	{
		var tank = Start();
		Cell(3, 9).Tile = Tile.None;
		Cell(3, 8).Tile = Tile.Brick;
		Cell(2, 10).Tile = Tile.None;
		Run("up 10", "left 5");
		Assert.Equal(Heading.Up, tank.Direction);
		// 9.6 is ten frames of 0.96. That is too far from a centre to turn, so the left input is
		// ignored.
		Assert.Equal(9.6f, OffCentre(tank), 3);
		Run("down 10");
		Assert.Equal((3, 10), At(tank));
		Assert.Equal(Heading.Down, tank.Direction);
		// 3.84 is four steps of 0.96. The tank stops that far past the centre of row 10 at the
		// field's edge, and the same distance short of the brick at (3,8).
		Assert.Equal(3.84f, OffCentre(tank), 3);
		Run("up 30");
		Assert.Equal((3, 9), At(tank));
		Assert.Equal(3.84f, OffCentre(tank), 3);
	}

	[Fact]
	public void TiltDrivesThePlayerOnAndroidAndShowsTheSmoothedValues()
	{
		var tank = Start(android: true);
		Assert.Null(tank.GetComponent<TankKeyboardController>());
		Cell(2, 10).Tile = Tile.None;
		Run("tilt -0.5 0.2 30");
		Assert.Equal((2, 10), At(tank));
		var label = GUI.drawn.Single().Split(' ');
		Assert.Equal("label", label[0]);
		// The tilt is smoothed by 0.2 of the gap each frame. After 30 frames -0.5 becomes -0.5 ×
		// (1 - 0.8^30), about -0.4994.
		Assert.Equal(-0.5 * (1 - Math.Pow(0.8, 30)), float.Parse(label[1]), 3);
		Assert.Equal(0.2 * (1 - Math.Pow(0.8, 30)), float.Parse(label[2]), 3);
	}

	[Fact]
	public void SpaceAndTheShootButtonFireShotsThatBreakBrick()
	{
		Start();
		Cell(3, 9).Tile = Tile.Brick;
		Cell(3, 8).Tile = Tile.Brick;
		Run("fire");
		Assert.Single(Engine.Find<TankProjectile>());
		Run("wait 1");
		// The shot hits the next cell up on the frame after it is fired.
		Assert.Equal(Tile.Crater, Cell(3, 9).Tile);
		Assert.Empty(Engine.Find<TankProjectile>());
		Run("shoot", "wait 20");
		Assert.Equal(Tile.Crater, Cell(3, 8).Tile);
		Assert.Empty(Engine.Find<TankProjectile>());
	}

	[Fact]
	public void OneShotAtATimeThatPassesOpenTilesStopsAtBetonAndEndsAfterFourSeconds()
	{
		Start();
		var tiles = new[] { Tile.Water, Tile.Bridge, Tile.Bush, Tile.Crater, Tile.None, Tile.Brick, Tile.Beton, Tile.None, Tile.None, Tile.None };
		for (int i = 0; i < tiles.Length; ++i) Cell(3, 9 - i).Tile = tiles[i];
		// The second fire adds no shot while the first is in flight.
		Run("fire", "fire");
		Assert.Single(Engine.Find<TankProjectile>());
		Run("wait 70");
		// The shot passes the first five tiles, turns the brick at (3,4) to a crater and stops
		// there. The next shot stops at the beton without changing anything.
		tiles[5] = Tile.Crater;
		Assert.Equal(tiles, Enumerable.Range(0, 10).Select(i => Cell(3, 9 - i).Tile));
		Run("fire", "wait 80");
		Assert.Equal(tiles, Enumerable.Range(0, 10).Select(i => Cell(3, 9 - i).Tile));
		Assert.Empty(Engine.Find<TankProjectile>());

		Cell(3, 3).Tile = Tile.None;
		Run("fire", "wait 199");
		// 200 frames in, counting the frame that fired, the shot is still there; it is gone one
		// frame later.
		Assert.Single(Engine.Find<TankProjectile>());
		Run("wait 1");
		Assert.Empty(Engine.Find<TankProjectile>());
	}

	[Fact]
	public void AShotStopsAtATank()
	{
		Start();
		Cell(3, 9).Tile = Cell(2, 9).Tile = Cell(1, 9).Tile = Tile.None;
		Run("up 21", "left 1", "fire", "wait 30");
		Assert.Empty(Engine.Find<TankProjectile>());
		// The shot stops at the enemy at (0,9), and no tank is removed.
		Assert.Equal(4, Engine.Find<TankController>().Count);
	}

	[Fact]
	public void EnemiesRunTheAIAndHoldTheirCells()
	{
		var player = Start();
		Run("wait 20");
		var enemies = Engine.Find<TankAIController>().Select(ai => ai.tank).ToList();
		Assert.Equal(3, enemies.Count);
		Assert.Null(player.GetComponent<TankAIController>());
		Assert.All(enemies, enemy =>
		{
			Assert.Equal("Enemy", enemy.tag);
			Assert.Equal(Heading.None, enemy.Direction);
			Assert.Equal("green_up0", enemy.viewController.sprite.spriteName);
			Assert.Equal(0, OffCentre(enemy));
		});
	}

	[Fact]
	public void TheDebugOverlayBoxesEachCellAtItsScreenPoint()
	{
		Start(debug: true);
		// There is one box for each of the 11 × 11 cells.
		Assert.Equal(121, GUI.drawn.Count(line => line.StartsWith("box ")));
		// Each box is 40 wide and centred on its cell's point. (10,9) sits at (264,240), which
		// gives 244 220.
		Assert.Contains("box 4 4 40 40 0;0", GUI.drawn);
		Assert.Contains("box 244 220 40 40 10;9", GUI.drawn);
	}

	[Fact]
	public void TheViewportCameraFitsTheFieldsCorners()
	{
		Start(debug: true);
		Assert.Equal(new Rect(12 / 288f, 12 / 288f, 264 / 288f, 264 / 288f), Scene.Viewport.rect);
		Assert.Equal(264 / 288f, Scene.Viewport.orthographicSize);
	}

	[Fact]
	public void EachTileSetsHowTanksAndShotsTreatItAndItsSpriteAndOnlyBrickAndBaseBreak()
	{
		Start();
		var cell = Cell(1, 0);
		var sprite = cell.GetComponent<MazeFieldCellViewController>().sprite;
		var expected = new (Tile, bool, Shot, string)[]
		{
			(Tile.None, false, Shot.None, null),
			(Tile.Brick, true, Shot.Destroyable, "brick"),
			(Tile.Water, true, Shot.None, "water"),
			(Tile.Water_Up, true, Shot.None, "water_up"),
			(Tile.Water_Down, true, Shot.None, "water_down"),
			(Tile.Bridge, false, Shot.None, "bridge"),
			(Tile.Crater, false, Shot.None, "crater"),
			(Tile.Bush, false, Shot.None, "bush"),
			(Tile.Beton, true, Shot.Immune, "beton"),
			(Tile.Base, true, Shot.Destroyable, "eagle0"),
		};
		foreach (var (tile, blocked, shot, spriteName) in expected)
		{
			cell.Tile = tile;
			Assert.Equal(blocked ? MazeFieldCell.PlayerBehaviour.Blocked : MazeFieldCell.PlayerBehaviour.Movable, cell.ForPlayer);
			Assert.Equal(shot, cell.ForProjectile);
			Assert.Equal(spriteName != null, sprite.enabled);
			if (spriteName != null) Assert.Equal(spriteName, sprite.spriteName);
			cell.Hit();
			// Only tiles that shots can destroy turn to craters when hit.
			Assert.Equal(shot == Shot.Destroyable ? Tile.Crater : tile, cell.Tile);
		}
	}

	[Fact]
	public async Task GeneratedFieldsKeepTheirFixedCellsWaterBandAndCountsAndAlwaysEnd()
	{
		Start();
		var generating = Task.Run(() =>
		{
			for (int n = 0; n < 200; ++n)
			{
				var tiles = MazeFieldGenerator.GenerateNewField(11, 11).Cells.Select(column => column.Select(c => c.Tile).ToArray()).ToArray();
				// The band is made of the water rows in column 1.
				var band = Enumerable.Range(0, 11).Where(y => tiles[1][y] >= Tile.Water && tiles[1][y] <= Tile.Water_Down).ToArray();
				Assert.InRange(band.Length, 2, 3);
				Assert.InRange(band[0], 2, 9 - band.Length);
				Assert.Equal(band.Length - 1, band[^1] - band[0]);
				Assert.Equal(Tile.Water_Up, tiles[1][band[0]]);
				Assert.Equal(Tile.Water_Down, tiles[1][band[^1]]);
				var bridges = Enumerable.Range(0, 11).Where(x => tiles[x][band[0]] == Tile.Bridge).ToArray();
				Assert.Contains(string.Join(",", bridges), new[] { "0,5", "0,3,6" });
				foreach (var y in band)
				{
					Assert.All(Enumerable.Range(0, 11), x => Assert.Equal(bridges.Contains(x) ? Tile.Bridge : tiles[1][y], tiles[x][y]));
				}

				Assert.Equal(Tile.Base, tiles[5][10]);
				Assert.All(new[] { (4, 10), (6, 10), (4, 9), (5, 9), (6, 9) }, c => Assert.Equal(Tile.Brick, tiles[c.Item1][c.Item2]));
				// The tank start cells and the cells above the player are either empty or part of
				// the water band.
				Assert.All(new[] { (0, 1), (0, 5), (0, 9), (3, 8), (3, 9), (3, 10) }, c => Assert.True(band.Contains(c.Item2) || tiles[c.Item1][c.Item2] == Tile.None));
				var all = tiles.SelectMany(column => column).ToList();
				Assert.InRange(all.Count(t => t == Tile.Brick), 15, 19);
				Assert.InRange(all.Count(t => t == Tile.Beton), 5, 9);
				Assert.InRange(all.Count(t => t == Tile.Bush), 5, 9);
				Assert.DoesNotContain(Tile.Crater, all);
			}
		});
		// The timeout fails the test if generation never ends. Awaiting again then passes on any
		// assertion that failed inside.
		Assert.Same(generating, await Task.WhenAny(generating, Task.Delay(TimeSpan.FromSeconds(60))));
		await generating;
	}
}
