using UnityEngine;

/// <summary>
/// Holds no behaviour; firing goes through TankController.Shoot.
/// </summary>
public class TankShootController : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
