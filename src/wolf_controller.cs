/*
 * Drives a wolf toward its waypoint and handles its attack on the prey at waypoints[0]. Each frame
 * Update measures the distance to that prey. Under 10 units it starts a run-bite animation; under
 * 35 it alerts the prey and spawns one beat prefab. It then runs Accell and Slow. A collision with
 * a pointer-tagged object plays the kill, stops both animals, removes their physics and reports a
 * loss to stats.
 */
using UnityEngine;
using System.Collections;

public class wolf_controller : MonoBehaviour {
	private float currentSpeed;
	private float functionState;
	private bool accelState;
	private bool slowState;
	private Transform waypoint;
	public Transform[] waypoints;
	public int WPindexPointer;
	private bool isAttacked = false;
	private bool isAlerted = false;
	
	//INPUTS
	public float accel = 0.6f;
	public float inertia = 0.9f;
	public float speedLimit = 10f;
	public float minSpeed = 1f;
	public float stopTime = 1f;
	public float rotationDamping = 6f;
	public bool smoothRotation = true;
	
	public bool isPointer = true;

	private void reset(){
		accel = 0f;
	}

	/// <summary>
	/// With accel 0.55, each frame adds 0.3025 and Slow keeps 90 %. Speed settles where (s +
	/// 0.3025) × 0.9 = s, about 2.72, under the speedLimit of 5.
	/// </summary>
	private void recover(){
		inertia = 0.9f;
		speedLimit = 5f;
		minSpeed = 1f;
		smoothRotation = true;
		accel = 0.55f;
		rotationDamping = 6f;
	}
	
	private void Start()
	{
		//Get the waypoint
		functionState  = 1;
		// Start does not call reset, so the wolf moves at once with its set accel unless another
		// script sends reset.
		waypoint = waypoints[WPindexPointer];
	}

	private void Update()
	{
		// Distance is measured to waypoints[0], which differs from waypoint when WPindexPointer is
		// not 0.
		float x = (waypoints[0].position.x - transform.position.x) * (waypoints[0].position.x - transform.position.x);
		float y = (waypoints[0].position.y - transform.position.y) * (waypoints[0].position.y - transform.position.y);
		float z = (waypoints[0].position.z - transform.position.z) * (waypoints[0].position.z - transform.position.z);
		float distance = Mathf.Sqrt (x+y+z);

		if (distance < 10f &&  !isAttacked) {
			gameObject.animation.CrossFade("runBite");
			gameObject.animation["runBite"].speed = 1f;
			isAttacked = true;
		}

		if (distance < 35f &&  !isAlerted) {
			waypoints[0].gameObject.SendMessage("alerted");
			isAlerted = true;
			// Instantiate names copies with a (Clone) suffix, so this check stops a second beat
			// from spawning while one exists.
			if(!GameObject.Find("beat(Clone)")){
				Instantiate(Resources.Load ("beat"));
			}

		}
		
		if(functionState == 1)
		{
			Accell();			
		}
		if(functionState == 1)
		{
			Slow();			
		}
	
	}

	private IEnumerator idle() {
		yield return new WaitForSeconds(1f);
		gameObject.animation.CrossFade("idleLookAround");
		gameObject.animation["idleLookAround"].speed = 1f;
		accel = 0f;
	}
	void OnCollisionEnter(Collision other) {
		if(other.gameObject.tag == "pointer"){
			gameObject.animation.CrossFade("standBite");
			gameObject.animation["standBite"].wrapMode = WrapMode.Once;
			Instantiate(Resources.Load("blood"), new Vector3 (other.transform.position.x,other.transform.position.y+0.5f,other.transform.position.z),Quaternion.identity);
			
			
			gameObject.animation["standBite"].speed = 1f;
			other.gameObject.animation.Play ("getHit");
			other.gameObject.animation["getHit"].wrapMode = WrapMode.Once;
			other.gameObject.animation.CrossFade ("death",0.5f,PlayMode.StopAll);
			// The prey gets accel 0 and loses its collider, and the wolf's collider and both
			// Rigidbodies go too. Neither animal keeps moving under physics, and the wolf raises
			// no further collisions.
			waypoints[0].gameObject.SendMessage ("reset");
			waypoints[0].gameObject.collider.enabled = false;
			GameObject.Find ("stats").SendMessage ("CheckGameStatus",2);
			gameObject.collider.enabled = false;
			Destroy(gameObject.GetComponent<Rigidbody>());
			Destroy(waypoints[0].gameObject.GetComponent<Rigidbody>());
			// idle switches to the look-around animation a second later, while reset stops the
			// forward push right away.
			StartCoroutine("idle"); 

			reset();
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
}
