/*
 * Overlays each field cell's grid coordinates on screen for debugging.
 */
using UnityEngine;

public class FieldDebug : MonoBehaviour
{
	private MazeField field;

	void Start()
	{
		field = MazeGameController.Field;
	}

	void OnGUI()
	{
		foreach (var row in field.Cells)
		{
			foreach (var cell in row)
			{
				if(cell)
				{
					var p = Camera.main.WorldToScreenPoint(cell.transform.position);
					// GUI rects measure y from the top, so the screen y is flipped and the 40x40
					// box is centred on the cell.
					GUI.Box(new Rect(p.x - 20f, Screen.height - p.y - 20, 40, 40), cell.ToString());
				}
			}
		}
	}
}
