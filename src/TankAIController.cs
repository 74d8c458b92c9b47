/*
 * Drives a tank from script. It resets the tank's direction whenever a cell center is reached, and
 * each physics step it passes its stored axis values to Move.
 */
using UnityEngine;

public class TankAIController : MonoBehaviour 
{
	public TankController tank;
	
	private float randomX = 0;
	private float randomY = 0;
	
	void Start ()
	{
		tank = GetComponent<TankController>();
		tank.OnCellCenterReached += OnCellReached;
		
		//Dirty way to start a ai
		OnCellReached(tank.atCell.X, tank.atCell.Y);
		
		tank.Direction = TankController.DirectionEnum.None;
	}
	
	void OnCellReached(int x, int y)
	{
		tank.Direction = TankController.DirectionEnum.None;
	}
	
	void FixedUpdate()
	{
		tank.Move(randomX, randomY);	
	}
}
