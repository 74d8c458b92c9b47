/*
 * Steers a tank from device tilt by easing a smoothed reading toward the accelerometer and passing
 * it to Move.
 */
using UnityEngine;

public class TankGyroController : MonoBehaviour {
	
	public TankController tank;
	
	Vector2 dir = Vector3.zero;
	
	// Use this for initialization
	void Start () {
	
	tank = GetComponent<TankController>();
	}
	
	void FixedUpdate()
	{
		// At a 0.02 s step the factor is 0.2, so 20% of the gap closes per step.
		dir.x = Mathf.Lerp(dir.x, Input.acceleration.x, 10*Time.fixedDeltaTime);
		dir.y = Mathf.Lerp(dir.y, Input.acceleration.y, 10*Time.fixedDeltaTime);
		
		tank.Move(	dir.x, dir.y);
		
	}
	
	void OnGUI()
	{
		GUILayout.Label(dir.x + " " + dir.y);
	}
}
