/*
 * Starts a round by generating a fresh 11x11 field, placing the player tank and three AI enemies,
 * and attaching an input controller suited to the platform. The field is kept in a static so other
 * scripts can read it.
 */
using UnityEngine;

public class MazeGameController : MonoBehaviour
{
	public enum GameMode
	{
		Easy, Hard
	}
	
	public GameMode Mode = GameMode.Easy;

	public static MazeField Field;
	
	private TankController tank;

	void Start()
	{
		StartGame(GameMode.Easy);
		
		// The field must already exist here, because the player's position reads Field.Height.
		tank = TankFactory.PlaceTank(
				TankController.Side.Player, 
				3, Field.Height - 1);
		
		TankFactory.PlaceTank(TankController.Side.Enemy, 0, 1).gameObject.AddComponent<TankAIController>();
		TankFactory.PlaceTank(TankController.Side.Enemy, 0, 5).gameObject.AddComponent<TankAIController>();
		TankFactory.PlaceTank(TankController.Side.Enemy, 0, 9).gameObject.AddComponent<TankAIController>();

		if(Application.platform == RuntimePlatform.Android)
		{
			tank.gameObject.AddComponent<TankGyroController>();
		}
		else
		{
			tank.gameObject.AddComponent<TankKeyboardController>();
		}
}

	void StartGame(GameMode mode)
	{
		if(Field != null)
		{
			Field.Destroy();
		}

		Field = MazeFieldGenerator.GenerateNewField(11, 11);
	}

	void Shoot()
	{
		tank.Shoot();
	}
}
