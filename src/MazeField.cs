/*
 * Holds a grid of cell objects indexed Cells[x][y], along with its size. It also maps grid
 * coordinates to local positions offset from the background sprite, with rows growing downward.
 */
using UnityEngine;

public class MazeField 
{
	public static float FieldCellWidth = 24f;
	public static float FieldCellHeight = 24f;
	
	public int Width;
	public int Height;
	
	public MazeFieldCell[][] Cells;
	
	public void Destroy()
	{
		foreach (var row in Cells)
		{
			foreach (var cell in row)
			{
				Object.Destroy(cell.gameObject);
			}
		}
	}
	
	public static Vector3 GetCellCoords(int x, int y)
	{
		// Example: background at (0,0) with border 4 puts cell (2,3) at (8+48, -8-72, 0) = (56,
		// -80, 0), since both axes step by 24.
		return new Vector3(MazeGameViewController.sharedInstance.Background.transform.localPosition.x + MazeGameViewController.sharedInstance.BackgroundBorder * 2 + FieldCellWidth*x, MazeGameViewController.sharedInstance.Background.transform.localPosition.y - MazeGameViewController.sharedInstance.BackgroundBorder * 2 - FieldCellWidth*y, 0);
	}
}
