/*
 * Each frame faces ParkArea's Target, fetching it first while unset.
 */
using UnityEngine;

public class TargetSystem : MonoBehaviour {

	private Transform Target;
	public ParkArea parkArea;
	
	
	void Update () {
	
		if(Target)
			transform.LookAt(Target);
		else
			Target = parkArea.Target;
		
	}
}
