/*
 * Creates a tank from the Tank prefab at a grid cell, with the same parent and scale as the cells,
 * and tags it by side.
 */
using UnityEngine;

static public class TankFactory 
{
	static public TankController PlaceTank(TankController.Side side, int x, int y)
	{
		var tankObject = Object.Instantiate(Resources.Load("Prefabs/Tank")) as GameObject;
		var tankTransform = tankObject.transform;
		
		var controller = tankTransform.gameObject.GetComponent<TankController>();
		
		controller.atCell = new Int2(x,y);
		
		tankTransform.parent = MazeGameViewController.sharedInstance.Background.transform.parent;
		tankTransform.localScale = new Vector3(MazeField.FieldCellWidth, MazeField.FieldCellHeight, 1);
		tankTransform.localPosition = MazeField.GetCellCoords(x, y);	
		tankTransform.tag = (side == TankController.Side.Player)?"Player":"Enemy";
		
		// Awake runs during Instantiate, so listeners subscribed there, such as
		// TankViewController, receive this first direction.
		controller.Direction = TankController.DirectionEnum.Up;
		
		return controller;
	}
}
