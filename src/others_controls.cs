/*
 * Moves an animal forward toward a waypoint, holding it still at first and setting it running once
 * a wolf comes near. Start zeroes accel, and Update calls alerted the first time the wolf is
 * close. The coroutine that alerted starts restores the movement values 1.8 s later. Each frame
 * Accell and then Slow move the object until wait clears functionState.
 */
using UnityEngine;
using System.Collections;

public class others_controls : MonoBehaviour {
	private  float currentSpeed;
	private float functionState;
	private bool accelState;
	private bool slowState;
	private Transform waypoint;
	
	public Transform[] waypoints;
	public int WPindexPointer;
	public GameObject wolf;
	private bool isThreat = false;

	
	public AudioClip atteacked;
	
	//INPUTS
	public float accel = 0.6f;
	public float inertia = 0.9f;
	public float speedLimit = 10f;
	public float minSpeed = 1f;
	public float stopTime = 1f;
	public float rotationDamping = 6f;
	public bool smoothRotation = true;

	private void reset(){
		accel = 0.0f;
	}
	/// <summary>
	/// With accel 0.5, Accell adds 0.25 each frame and Slow multiplies by 0.87. Speed therefore
	/// settles near 1.67, where (s + 0.25) × 0.87 = s, well below speedLimit.
	/// </summary>
	private void recover(){
		inertia = 0.87f;
		speedLimit = 10f;
		minSpeed = 1f;
		smoothRotation = true;
		accel = 0.5f;
		rotationDamping = 6f;
	}
	
	private void Start()
	{
		//Get the waypoint
		functionState  = 1;
		waypoint = waypoints[WPindexPointer];
		reset ();
	}	
	
	private IEnumerator runDamm() {
		yield return new WaitForSeconds(1.8f);
		gameObject.animation.Play("run");
		recover();
	}	
	public void alerted() {
		if(name == "STAGE"){
			gameObject.animation.CrossFade("idle1");
		}else if(name == "GOAT"){
			gameObject.animation.CrossFade("angry2");
			gameObject.animation["angry2"].speed = 1f;
		}
		StartCoroutine("runDamm");
	}

	void Update()
	{
		if(wolf){

		float x = (wolf.transform.position.x - transform.position.x) * (wolf.transform.position.x - transform.position.x);
		float y = (wolf.transform.position.y - transform.position.y) * (wolf.transform.position.y - transform.position.y);
		float z = (wolf.transform.position.z - transform.position.z) * (wolf.transform.position.z - transform.position.z);
		float distance = Mathf.Sqrt (x+y+z);

		// isThreat makes the alert fire only on the first frame the wolf is within 40 units.
		if (distance < 40 &&  !isThreat) {
			alerted();
			isThreat = true;
		}
	   }

		
		// Both blocks run every frame while functionState is 1: Accell adds speed and moves, then
		// Slow scales the speed by inertia and moves again.
		if(functionState == 1)
		{
			Accell();			
		}
		if(functionState == 1)
		{
			Slow();			
		}
		
	}

	private void Accell()
	{
		//Accelerate until the object reach to the waypoint
		if(!accelState)
		{
			accelState = true;
			slowState = false;
		}
		
		if(waypoint)
		{
			if(smoothRotation)
			{
				//Rotate
				Quaternion rotation = Quaternion.LookRotation(waypoint.position - transform.position);
				transform.rotation = Quaternion.Slerp(transform.rotation, rotation, 						Time.deltaTime * rotationDamping);
			}
			//Move the object
			currentSpeed += accel * accel;
			transform.Translate(0, 0, Time.deltaTime * currentSpeed);
			
			if(currentSpeed >= speedLimit)
			{
				currentSpeed = speedLimit;
			}
		}
	}
	
	private void Slow()
	{
		//Move until the speed of the object reachs to the minumum speed
		if(!slowState)
		{
			accelState = false;
			slowState = true;
		}		
		
		//Move the object
		currentSpeed *= inertia;
		transform.Translate(0, 0, Time.deltaTime * currentSpeed);
		
		// Only an exact match with minSpeed stops the object. Then wait sets functionState to 0
		// after stopTime, and Update no longer moves it.
		if(currentSpeed == minSpeed)
		{
			currentSpeed = 0;
			StartCoroutine("wait");
		}		
	}

	private IEnumerator wait()
	{
		yield return new WaitForSeconds(stopTime);
		functionState = 0;
	}

	void OnCollisionEnter(Collision other)
	{
		// A Finish tag hides this object, while an Enemy tag plays the clip at the Player object's
		// position rather than here.
		if(other.gameObject.tag=="Finish"){
			gameObject.SetActive(false);
		}else if(other.gameObject.tag=="Enemy"){
			AudioSource.PlayClipAtPoint(atteacked,GameObject.Find ("Player").transform.position);
		}
	}
}
