/*
 * Moves a shot along its right axis at twice the tank's default speed and removes it after four
 * seconds. It ends when it hits a blocking cell or a tank-tagged collider.
 */
using UnityEngine;

public class TankProjectile : MonoBehaviour {
	
	public float Speed = 96;
	
	void Start()
	{
		Destroy(gameObject, 4.0f);
	}
	
	void Update()
	{
		transform.localPosition += transform.right * Speed * Time.deltaTime;
	}
	
	void OnTriggerEnter(Collider col)
	{
		if (col.tag.Equals("Cell"))
		{
			MazeFieldCell cell = col.gameObject.GetComponent<MazeFieldCell>();
			if (cell)
			{
				// Tiles marked None let shots pass. Any other tile receives Hit and stops the
				// shot.
				if (cell.ForProjectile != MazeFieldCell.ProjectileBehaviour.None)
				{
					cell.SendMessage("Hit", SendMessageOptions.DontRequireReceiver);
					Destroy(gameObject);
				}
			}
			else
			{
				// A cell-tagged collider without a cell component simply absorbs the shot.
				Destroy(gameObject);
			}
		}
		
		
		
		if (col.tag.Equals("Tank"))
		{
			col.SendMessage("Hit", SendMessageOptions.DontRequireReceiver);
			Destroy(gameObject);
		}
	}
}
