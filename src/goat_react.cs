/*
 * Moves this object forward toward one waypoint, chosen once by WPindexPointer. Each frame Accell
 * adds speed, then Slow damps it. Start zeroes accel through reset, so the object stays still
 * until alerted. That method plays an animation chosen by object name and starts runDamm, which
 * after 1.8 seconds plays "run" and restores the tuning values. Collisions deactivate the object
 * on "Finish" and play a sound on "Enemy".
 */
using UnityEngine;
using System.Collections;

public class goat_react : MonoBehaviour 
{
	public float accel = 0.6f;
	public float inertia = 0.9f;
	public float speedLimit = 10f;
	public float minSpeed = 1f;
	public float stopTime = 1f;
	public float rotationDamping = 6f;
	public bool smoothRotation = true;
	public int WPindexPointer;
	public AudioClip atteacked;

	private float currentSpeed;
	private float functionState;
	private bool accelState;
	private bool slowState;
	private Transform waypoint;
	public Transform[] waypoints;

	void reset() 
	{
				accel = 0f;
	}
	
	void recover() 
	{
		inertia = 0.87f;
		speedLimit = 10f;
		minSpeed = 1f;
		smoothRotation = true;
		accel = 0.5f;
		rotationDamping = 6f;
	}
	
	void Start() 
	{
		functionState = 1f;
		// waypoints must contain WPindexPointer; the shown code never changes this target
		// afterwards.
		waypoint = waypoints[WPindexPointer];
		reset();
	}

    public void alerted(){
		if(gameObject.name == "STAGE"){
			gameObject.animation.CrossFade("idle");
		}else if(gameObject.name == "GOAT"){
			gameObject.animation.CrossFade("angry2");
			gameObject.animation["angry2"].speed = 1;
		}
		StartCoroutine ("runDamm");
    }
	
	void Update() 
	{
		if(functionState == 1)
		{
			Accell();
		}
		
		if(functionState == 1)
		{
			Slow();
		}
	}
	
	IEnumerator runDamm()
	{
		yield return new WaitForSeconds(1.8f);
		gameObject.animation.Play("run");
		recover();



	}
	
	//if waypoint is empty, goat will stop
	void Accell() 
	{
		if (!accelState) 
		{
			accelState = true;
			slowState = false;
		}
		
		if (waypoint) 
		{
			if (smoothRotation) 
			{ 
				Quaternion rotation = Quaternion.LookRotation(waypoint.position - transform.position);
				transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotationDamping);
			}
			// Each frame adds accel squared, then Slow multiplies by inertia. After recover, with
			// accel 0.5 and inertia 0.87, speed settles where s = 0.87(s + 0.25), about 1.67 units
			// per second. This depends on frame rate, not time.
			currentSpeed += accel*accel;
			transform.Translate(0, 0, Time.deltaTime * currentSpeed);
			
			// The cap is applied after this frame's move, so one frame can move at a speed just
			// over speedLimit.
			if (currentSpeed >= speedLimit) currentSpeed = speedLimit; //speedlimit for goat
		}
	}

	void Slow() 
	{
		if (!slowState) 
		{
			accelState = false;
			slowState = true;	
		}
		
		currentSpeed *= inertia;
		transform.Translate(0, 0, Time.deltaTime * currentSpeed);
		
		// Only an exact match with minSpeed zeroes the speed and starts wait, which sets
		// functionState to 0 and ends all movement after stopTime.
		if (currentSpeed == minSpeed)
		 {
			currentSpeed = 0f;
			 StartCoroutine("wait");
		}
	}
	IEnumerator wait()
	{
		yield return new WaitForSeconds(stopTime);
		functionState = 0;
	}


	void OnCollisionEnter(Collision other) {
		if(other.gameObject.tag == "Finish"){
			gameObject.SetActive (false);
			
		}else if(other.gameObject.tag == "Enemy"){
			AudioSource.PlayClipAtPoint(atteacked, GameObject.Find("Player").transform.position);
		}
	}
	



}
