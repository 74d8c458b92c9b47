/*
 * Drives a tank from the keyboard: Space fires once per press, and the Horizontal and Vertical
 * axes feed Move each physics step.
 */
using UnityEngine;

public class TankKeyboardController : MonoBehaviour {
	
	public TankController tank;
	
	void Start()
	{
		tank = GetComponent<TankController>();
	}
	
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Space))
		{
			tank.Shoot();
		}
	}
	
	
	void FixedUpdate()
	{
		tank.Move( Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
	}
}
