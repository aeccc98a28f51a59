/*
 * Each frame, sets this object's x to the target's x times movementKoefficient, clamped to plus or
 * minus maxMovement, keeping its own y and z.
 */
using UnityEngine;

public class CameraFollower : MonoBehaviour {
	
	[SerializeField]
	private float maxMovement;
	[SerializeField]
	private float movementKoefficient;
	[SerializeField]
	private Transform target;	
	
	// Update is called once per frame
	void Update () 
	{
		// Example: with koefficient 0.5, max 3 and target x -10, the scaled -5 exceeds 3, so x
		// becomes -3.
		if(Mathf.Abs (target.position.x * movementKoefficient) > maxMovement)
		{
			this.transform.position = new Vector3(Mathf.Sign (target.position.x) * maxMovement,this.transform.position.y,this.transform.position.z);
		}
		else
		{
			this.transform.position = new Vector3(target.position.x * movementKoefficient,this.transform.position.y,this.transform.position.z);
		}
	}
}
