/*
 * Steers this object through the Points array in order, wrapping back to the first point after the
 * last. Each frame it measures the distance to the current point. Between range and range2 it only
 * turns toward the point. Between stop and range it also moves forward. Within stop it switches to
 * the next point, and beyond range2 it does nothing.
 */
using UnityEngine;

public class AnimControler : MonoBehaviour {
	public float moveSpeed = 3f;
	public int rotationSpeed = 3;
	public float range = 100f;
	public float range2 = 100f;
	public float stop;
	public Transform myTransform;
	public GameObject[] Points;
	public GameObject currentPoint;

	private int index;
	private float next;
	private Transform targetobj;

	/// <summary>
	/// Points must hold at least one element, or the index read here throws.
	/// </summary>
	void  Start (){
		index = 0;
		currentPoint = Points[index];
		targetobj = currentPoint.transform;
		myTransform = gameObject.transform;
	}

	void Update () {

		float dist = Vector3.Distance(myTransform.position, targetobj.position);
		if(dist <= range2 && dist >= range){
			myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
			
		}else if(dist <= range && dist > stop){
			myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
			myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
			
		}else if( dist <= stop){
			index ++;
			// The index wraps to 0 past the end; with three points it runs 0, 1, 2, 0.
			if(index > Points.Length-1){
				index = 0;
				currentPoint = Points[index];
			}else{
				currentPoint = Points[index];
			}
			targetobj = currentPoint.transform;
			myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
			
		}
		
	}
}
