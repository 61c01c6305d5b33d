/*
 * Each frame, copies the speed field onto the "fly" clip of this object's Animation.
 */
using UnityEngine;

public class SpeedUp : MonoBehaviour {

	private Animation anim;

	public float speed;

	void Awake(){

		anim = gameObject.GetComponent<Animation> ();
	}

	void Start () {
	
	}
	

	void Update () {

		anim ["fly"].speed = speed;
	}
}
