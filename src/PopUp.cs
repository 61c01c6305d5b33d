/*
 * Pulses the object's scale between min and max, changing it by a factor of one plus or minus half
 * of deltaTime each frame, and resets it to one when disabled.
 */
using UnityEngine;

public class PopUp : MonoBehaviour {

	public float max;
	public float min;

	public bool positive = true;

	void Start () {
	
	}
	

	void Update () {
	
		// Only x is compared, so scale can overshoot a bound by one frame's step.
		if(gameObject.transform.localScale.x >= max)
		{
			positive = false;
		}

		else if(gameObject.transform.localScale.x <= min)
		{
			positive = true;
		}

		if(positive)
		{
			gameObject.transform.localScale *= (1+(Time.deltaTime/2));
		}
		else
		{
			gameObject.transform.localScale *= (1-(Time.deltaTime/2));
		}

	}

	void OnDisable()
	{
		gameObject.transform.localScale = new Vector3 (1, 1, 1);
	}
}
