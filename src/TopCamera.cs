/*
 * Empty behaviour; its Start and Update callbacks do nothing.
 */
using UnityEngine;

public class TopCamera : MonoBehaviour {


	void Start () {
	
	}
	
	void Update () {
	
	}
}
