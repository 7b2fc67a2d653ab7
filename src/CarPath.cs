/*
 * Maintains a waypoint list during the editor's gizmo pass. Inspector flags reverse the list or
 * rename waypoints Way-0, Way-1 and so on, and each flag clears itself after one pass.
 * DrawAndRefreshList draws each direct child and appends any child not yet listed.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarPath : MonoBehaviour {

	public bool DrawAndRefreshList = false;
	public bool CorrectWayNames = false;
	public bool reverse = false;
	public List<Transform> Waypoints= new List<Transform>();
	private Vector3 lastPos;

	void Update () {

	}

	void OnDrawGizmos() {

		if (reverse) {
			Waypoints.Reverse();
			reverse = false;
		}

		if (CorrectWayNames) {
			
			for(int n = 0; n<Waypoints.Count; n++)
			{
				Waypoints[n].name = "Way-"+n;
			}

			CorrectWayNames = false;
		}

		if(DrawAndRefreshList ) 
		{

			Transform pathTransforms = gameObject.GetComponentInChildren<Transform>();

			foreach (Transform path in pathTransforms) 
			{
				Gizmos.color = Color.red;
				Gizmos.DrawSphere(path.position,0.5f);

				Gizmos.color = Color.yellow;
				// lastPos keeps its value between passes, so the first line of each pass starts at
				// the previous pass's last child.
				Gizmos.DrawLine(path.position,lastPos);

				lastPos=path.position;

				int finds = SearchInArray (path, Waypoints);

				if (finds != 1) {
					Waypoints.Add (path);
				}

			}

		}
	}

	int SearchInArray(Transform item, List<Transform> array)
	{
        for (int i = 0; i < array.Count; i++)
            {

			if (item == array[i])
			return 1;

		}


		return -1;
	}

}
