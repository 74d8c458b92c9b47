/*
 * Renames a tank's sprite on each direction event. Example: Right selects "green_right0", while
 * None keeps the last sprite.
 */
using UnityEngine;

public class TankViewController : MonoBehaviour 
{	
	public UISprite sprite;
	public TankController controller;
	
	void Awake()
	{
		controller.OnDirectionChanged += OnDirectionChanged;
	}
	
	void OnDirectionChanged(TankController.DirectionEnum direction)
	{
		if (direction == TankController.DirectionEnum.None)
		{
			return;
		}
		
		sprite.spriteName = "green_" + direction.ToString().ToLower() + "0";
	}
	
	void Update()
	{
	}
}
