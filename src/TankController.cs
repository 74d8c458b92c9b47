/*
 * Moves one tank across the maze grid and fires its shot. An input source calls Move every physics
 * step; Move turns the tank only near its current cell center and ignores sideways input
 * elsewhere. It then gets a target cell from GetCellAtDirectionFromCurrent, checks it with
 * CanMoveTo, and slides toward it. Direction changes and cell arrivals are announced through the
 * two events.
 */
using UnityEngine;

public class TankController : MonoBehaviour 
{
	
	public TankViewController viewController;
	
	public delegate void CellCenterReached(int x, int y);
	public event CellCenterReached OnCellCenterReached;
	
	public delegate void DirectionChanged(DirectionEnum direction);
	public event DirectionChanged OnDirectionChanged;
	
	private Transform Projectile;
	public GameObject ProjectilePrefab;
	
	public enum Side
	{
		Player,
		Enemy,
	}
	
	/// <summary>
	/// This is the cell the tank counts as standing on. It switches to the next cell once the tank
	/// is within DistanceToChangeDir of that cell's center.
	/// </summary>
	[HideInInspector]
	public Int2 atCell
	{
		get;
		set;
	}
	
	
	
	public float Speed = 48;
	
	
	
	private float DistanceToChangeDir = 4;
	
	public enum DirectionEnum
	{
		None = 0,
		Up = 1,
		Right = 2,
		Down = 3,
		Left = 4,
	}
	/// <summary>
	/// Writing this field directly skips OnDirectionChanged, whereas the property raises the event
	/// on every set.
	/// </summary>
	public DirectionEnum _direction = DirectionEnum.Up;
	public DirectionEnum Direction {
		get
		{
			return _direction;
		}
		set
		{
			_direction = value;
			CallDirectionChanged(value);
		}
	}
	
	public void CallCellCenterReached(int x, int y)
	{
		if (OnCellCenterReached != null) OnCellCenterReached(x,y);	
	}
	
	public void CallDirectionChanged(DirectionEnum direction)
	{
		if (OnDirectionChanged != null) OnDirectionChanged(direction);	
	}
	
	public void Move(float dirX, float dirY)
	{
		// One step along the stronger axis, whatever the input's size, so a tilt under 1 still moves.
		int dx = Mathf.Abs(dirX) < Mathf.Abs(dirY) ? 0 : (int)Mathf.Sign(dirX);
		// Grid y grows downward, so upward input gives dy -1. Mathf.Sign(0) is 1. Example: input
		// (0.3, -0.8) gives dx 0 and dy 1, one row down.
		int dy = Mathf.Abs(dirY) < Mathf.Abs(dirX) ? 0 : -(int)Mathf.Sign(dirY);
		
		if (dirX == 0 && dirY == 0)
		{
			return;
		}
		
		// Turning is allowed only near the current center. A tie between axes picks the vertical
		// one, and the other delta is cleared so the step follows one axis.
		if (Vector2.Distance(MazeField.GetCellCoords(atCell.X, atCell.Y), transform.localPosition) < DistanceToChangeDir)
		{
			DirectionEnum dirEnum;
			if (Mathf.Abs(dirX) > Mathf.Abs(dirY))
			{
				dirEnum = dirX > 0 ? DirectionEnum.Right : DirectionEnum.Left;
				dy = 0;
			}
			else
			{
				dirEnum = dirY > 0 ? DirectionEnum.Up : DirectionEnum.Down;
				dx = 0;
			}
			
			// The comparison makes the event fire only on a real change, not on every physics
			// step.
			if (dirEnum != Direction) Direction = dirEnum;
		}
		
		// Away from a center, input across the current facing is ignored, which keeps the tank in
		// its lane between cells.
		if (Mathf.Abs(dy) > Mathf.Abs(dx))
		{
			if (Direction == DirectionEnum.Right || Direction == DirectionEnum.Left)
			{
				return;
			}	
		}
		
		if (Mathf.Abs(dx) > Mathf.Abs(dy))
		{
			if (Direction == DirectionEnum.Up || Direction == DirectionEnum.Down)
			{
				return;
			}
		}
		
		MazeFieldCell nextCell = GetCellAtDirectionFromCurrent(atCell, dx, dy);
			
		if (nextCell == null)
		{
			return;
		}
		
		Vector3 nextCellCoords = MazeField.GetCellCoords(nextCell.X, nextCell.Y);
	
	    if (CanMoveTo(nextCell))
		{
				// Example: Speed 48 with a 0.02 s fixed step moves 0.96 units per step, so
				// crossing a 24-unit cell takes about 25 steps.
				transform.localPosition = transform.localPosition + new Vector3(dx, -(dy), 0)*Speed*Time.fixedDeltaTime;
				
				if (Mathf.Abs(dy) > Mathf.Abs(dx))
				{
					transform.localPosition = new Vector3(nextCellCoords.x, transform.localPosition.y, transform.localPosition.z);
				}
				else
				{
					transform.localPosition = new Vector3(transform.localPosition.x, nextCellCoords.y, transform.localPosition.z);
				}
				
				if (Vector2.Distance(nextCellCoords, transform.localPosition) < DistanceToChangeDir)
				{
					atCell = new Int2(nextCell.X, nextCell.Y);
					CallCellCenterReached(atCell.X, atCell.Y);
				}
		}
	} 
	
	/// <summary>
	/// When off center, input pointing back toward the current center returns the current cell, so
	/// the tank can go back. Otherwise it returns the neighbour along the stronger axis. It returns
	/// null when that neighbour lies outside the field or when both axes are equal.
	/// </summary>
	public MazeFieldCell GetCellAtDirectionFromCurrent(Int2 cell, int directionX, int directionY)
	{
		
		if (Vector2.Distance(MazeField.GetCellCoords(atCell.X, atCell.Y), transform.localPosition) > DistanceToChangeDir) 		
		{
			Vector3 center = MazeField.GetCellCoords(atCell.X, atCell.Y);
			if (transform.localPosition.y < center.y && directionY < 0)
			{
				return MazeGameController.Field.Cells[atCell.X][atCell.Y];
			}
			
			if (transform.localPosition.y > center.y && directionY > 0)
			{
				return MazeGameController.Field.Cells[atCell.X][atCell.Y];
			}
			
			if (transform.localPosition.x > center.x && directionX < 0)
			{
				return MazeGameController.Field.Cells[atCell.X][atCell.Y];
			}
			
			if (transform.localPosition.x < center.x && directionX > 0)
			{
				return MazeGameController.Field.Cells[atCell.X][atCell.Y];
			}
			
		}
		
		bool HorValid = false;
		bool VerValid = false;
		
		if (directionX != 0)
		{
			HorValid = cell.X + directionX >= 0 && cell.X + directionX < MazeGameController.Field.Width;			
		}
		
		if (directionY != 0)
		{
			VerValid = cell.Y + directionY >= 0 && cell.Y + directionY < MazeGameController.Field.Height;
		}
		
		if (!HorValid && !VerValid)
		{
			return null;
		}
		
		if (Mathf.Abs(directionX) > Mathf.Abs(directionY))
		{
			if (HorValid)
			{
				return MazeGameController.Field.Cells[cell.X + directionX][cell.Y];
			}
		}	
		else if (Mathf.Abs(directionY) > Mathf.Abs(directionX))
		{ 
			if (VerValid)
			{
				return MazeGameController.Field.Cells[cell.X][cell.Y + directionY];
			}
		}
		
		Debug.Log("WTF");
		
		return null;
	}
	
	public bool CanMoveTo(MazeFieldCell cell)
	{
		if (cell == null)
		{
			return false;
		}
		
		return (cell.ForPlayer == MazeFieldCell.PlayerBehaviour.Movable);
	}
	
	public void Shoot()
	{
		// Unity's object test turns false once the earlier shot is destroyed, so each tank has at
		// most one live projectile.
		if (Projectile)
		{
			return;
		}
		
		Projectile = (Instantiate(ProjectilePrefab) as GameObject).transform;
		Projectile.parent = MazeGameViewController.sharedInstance.root;
		Projectile.transform.localScale = Vector3.one*MazeGameViewController.sharedInstance.ProjectileSize;
		
		Vector3 direction = Vector3.zero;
		
		switch (Direction)
		{
			case TankController.DirectionEnum.Right:
				direction = transform.right;
				break;
			case TankController.DirectionEnum.Left:
				direction = -transform.right;
				break;
			case TankController.DirectionEnum.Up:
				direction = transform.up;
				break;
			case TankController.DirectionEnum.Down:
				direction = -transform.up;
				break;
			default:
				break;
		}
		
		// The shot starts two projectile sizes ahead along the facing, and its right axis is aimed
		// that way, which is the axis TankProjectile moves along.
		Projectile.transform.localPosition = transform.localPosition + direction * MazeGameViewController.sharedInstance.ProjectileSize * 2;
		Projectile.transform.right = direction;
	}
}
