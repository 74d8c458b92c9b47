using UnityEngine;

public class MazeGameViewController : MonoBehaviour
{
	public static MazeGameViewController sharedInstance;

	public Transform root;
	public UISprite Background;
	public float BackgroundBorder = 12;
	public float ProjectileSize = 9;

	public float CellSize = 24;

	// Use this for initialization
	void Awake()
	{
		// The most recently awakened instance replaces any earlier one.
		sharedInstance = this;
	}

	// Update is called once per frame
	void Update()
	{

	}
}
