/*
 * Builds a random maze grid in stages. First come a few preset tiles, then a horizontal water band
 * across every column, then evenly spaced bridges over it. Next, bricks, betons and bushes are
 * scattered at random, and any slot still null becomes an empty tile. The scatter stages only fill
 * null slots, while the water and bridge stages replace whatever they find. Each tile is a prefab
 * instance created by GenerateCell and placed in the scene at once.
 */
using UnityEngine;

static public class MazeFieldGenerator 
{
	/// <summary>
	/// The fixed indices below need FieldWidth of at least 7 and FieldHeight of at least 10 and at
	/// least FieldWidth; otherwise the array writes throw.
	/// </summary>
	static public MazeField GenerateNewField(int FieldWidth, int FieldHeight)
	{
		MazeField field = new MazeField();
		field.Cells = new MazeFieldCell[FieldWidth][];
		
		bool center = Random.Range(0, 1) == 1;
		
		
		for (int x = 0; x < FieldWidth; ++x)
		{
			field.Cells[x] = new MazeFieldCell[FieldHeight];
		}
		
		// These preset empty tiles hold their slots, so the scatter stages skip them; the water
		// band can still replace them.
		field.Cells[0][1] = GenerateCell(MazeFieldCell.TileType.None, 0, 1);
		field.Cells[0][5] = GenerateCell(MazeFieldCell.TileType.None, 0, 5);
		field.Cells[0][9] = GenerateCell(MazeFieldCell.TileType.None, 0, 9);
		
		// The second index here is a row counted from FieldWidth. Column 3 stays empty beside a
		// Base at column 5 of row FieldWidth-1, which is walled by bricks in columns 4 and 6 and
		// across row FieldWidth-2.
		field.Cells[3][FieldWidth-1] = GenerateCell(MazeFieldCell.TileType.None, 3, FieldWidth-1);
		field.Cells[3][FieldWidth-2] = GenerateCell(MazeFieldCell.TileType.None, 3, FieldWidth-2);
		field.Cells[3][FieldWidth-3] = GenerateCell(MazeFieldCell.TileType.None, 3, FieldWidth-3);
		
		field.Cells[4][FieldWidth-1] = GenerateCell(MazeFieldCell.TileType.Brick, 4, FieldWidth-1);
		field.Cells[5][FieldWidth-1] = GenerateCell(MazeFieldCell.TileType.Base, 5, FieldWidth-1);
		field.Cells[6][FieldWidth-1] = GenerateCell(MazeFieldCell.TileType.Brick, 6, FieldWidth-1);
		
		field.Cells[4][FieldWidth-2] = GenerateCell(MazeFieldCell.TileType.Brick, 4, FieldWidth-2);
		field.Cells[5][FieldWidth-2] = GenerateCell(MazeFieldCell.TileType.Brick, 5, FieldWidth-2);
		field.Cells[6][FieldWidth-2] = GenerateCell(MazeFieldCell.TileType.Brick, 6, FieldWidth-2);
		
		
		//Generate water
		int water_width = Random.Range(2, 4);
		// The upper bound of Random.Range(int,int) is exclusive, so the width is 2 or 3 and the
		// band stays off rows 0–1 and the last two rows. Example: FieldHeight 13 with width 3
		// gives a start of 2..8, so the band ends by row 10.
		int water_start = Random.Range(2, FieldHeight-water_width-1);
		// The water spans every column and replaces, and destroys, anything already placed in those
		// rows.
		for (int x = 0; x < FieldWidth; ++x)
		{
			for (int y = water_start; y < water_start+water_width; ++y)
			{
				if (field.Cells[x][y] != null)
				{
					Object.Destroy(field.Cells[x][y].gameObject);
				}
				
				// The band's top row gets the upper edge tile and its bottom row the lower edge; a
				// width of 2 has only these two rows.
				if (y == water_start)
				{
					field.Cells[x][y] = GenerateCell(MazeFieldCell.TileType.Water_Up, x, y);
				}
				else if (y == water_start+water_width-1)
				{
					field.Cells[x][y] = GenerateCell(MazeFieldCell.TileType.Water_Down, x, y);
				}
				else
				{
					field.Cells[x][y] = GenerateCell(MazeFieldCell.TileType.Water, x, y);
				}
			}
		}
		
		//Generate Water Bridges
		int water_bridges_count = Random.Range(2, 4);
		// Integer division spaces the bridges starting from column 0. Example: FieldWidth 13 with
		// 3 bridges gives a step of 4 and bridges at columns 0, 4 and 8.
		int water_bridges_step = FieldWidth/water_bridges_count;
		
		for (int i = 0; i < water_bridges_count; ++i)
		{
			int water_bridge_x = i*water_bridges_step;
			for (int y = water_start; y < water_start+water_width; ++y)
			{
				// After the water stage every band slot holds a tile, so there is always an old
				// object to destroy here.
				Object.Destroy(field.Cells[water_bridge_x][y].gameObject);
				field.Cells[water_bridge_x][y] = GenerateCell(MazeFieldCell.TileType.Bridge, water_bridge_x, y);
			}
		}
		
		
		//Generate Bricks
		int bricks = Random.Range(10, 15);
		
		// This places 10–14 bricks, and then 5–9 betons and 5–9 bushes, each on a distinct empty
		// slot.
		for (int i = 0; i < bricks; ++i)
		{
			MazeFieldCell brick = null;
			// The column and the row are chosen again on each try until an empty cell is found.
			
			while (brick == null)
			{
				int cx = Random.Range(0, FieldWidth);
				int cy = Random.Range(0, FieldHeight);
				
				// Each retry loop exits only when it hits a null slot, so it depends on enough
				// empty slots remaining.
				if (field.Cells[cx][cy] == null)
				{
					brick = GenerateCell(MazeFieldCell.TileType.Brick, cx, cy);
					field.Cells[cx][cy] = brick;
				}
			}
		}
		
		//Generate Betons
		int beton = Random.Range(5, 10);
		
		for (int i = 0; i < beton; ++i)
		{
			MazeFieldCell cell = null;
			
			while (cell == null)
			{
				int cx = Random.Range(0, FieldWidth);
				int cy = Random.Range(0, FieldHeight);
				
				if (field.Cells[cx][cy] == null)
				{
					cell = GenerateCell(MazeFieldCell.TileType.Beton, cx, cy);
					field.Cells[cx][cy] = cell;
				}
			}
		}
		
		//Generate Bushes
		int bushes = Random.Range(5, 10);
		
		for (int i = 0; i < bushes; ++i)
		{
			MazeFieldCell cell = null;
			
			while (cell == null)
			{
				int cx = Random.Range(0, FieldWidth);
				int cy = Random.Range(0, FieldHeight);
				
				if (field.Cells[cx][cy] == null)
				{
					cell = GenerateCell(MazeFieldCell.TileType.Bush, cx, cy);
					field.Cells[cx][cy] = cell;
				}
			}
		}
		
		for (int i = 0; i < FieldWidth; ++i)
		{
			for (int j = 0; j < FieldHeight; ++j)
			{
				// After this pass no slot is null, which MazeField.Destroy relies on when it walks
				// every cell.
				if (field.Cells[i][j] == null)
				{
					field.Cells[i][j] = GenerateCell(MazeFieldCell.TileType.None, i, j);
				}
			}
		}
			
		field.Width = FieldWidth;
		field.Height = FieldHeight;
		
		return field;
	}
	
	/// <summary>
	/// Returns the cell's component with its tile type and grid position set, parented as a sibling
	/// of the background so that GetCellCoords positions apply.
	/// </summary>
	static public MazeFieldCell GenerateCell(MazeFieldCell.TileType tile, int x, int y)
	{
		// Each call instantiates a new cell object, scaled to one field cell.
		var cellObject = Object.Instantiate(Resources.Load("Prefabs/Cell")) as GameObject;
		var cellTransform = cellObject.transform;
		
		var controller = cellTransform.gameObject.GetComponent<MazeFieldCell>();
		controller.Tile = tile;
		
		controller.X = x;
		controller.Y = y;
		
		cellTransform.parent = MazeGameViewController.sharedInstance.Background.transform.parent;
		cellTransform.localScale = new Vector3(MazeField.FieldCellWidth, MazeField.FieldCellHeight, 1);
		cellTransform.localPosition = MazeField.GetCellCoords(x, y);
		
		return controller;
	}
}
