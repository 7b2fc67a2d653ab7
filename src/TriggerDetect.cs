/*
 * isDetect turns true when a same-named object's collider enters and false when one exits.
 */
using UnityEngine;

public class TriggerDetect : MonoBehaviour {

	public bool isDetect;
	
	void OnTriggerEnter (Collider col) 
	{
		
		if(col.gameObject.name == gameObject.name)
		isDetect = true;
		
	}
	
	void OnTriggerExit (Collider col) 
	{
		
		if(col.gameObject.name == gameObject.name)
		isDetect = false;
		
	}
}
