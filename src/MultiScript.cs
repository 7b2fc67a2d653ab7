/*
 * Editor helper run from OnDrawGizmos. It draws brake-zone cubes for the children of an object
 * tagged Triggers, clears PlayerPrefs once when asked, and either previews an axis line or casts a
 * ray and snaps the object onto the surface it hits. The boolean fields act as one-shot switches
 * that the code resets after acting.
 */
using System;
using UnityEngine;

public class MultiScript : MonoBehaviour {
    [Serializable]
    public class reclinefloor
    {

        public enum Direction
        {
            X,
            Y,
            Z,
            rX,
            rY,
            rZ
        }
        /// <summary>
        /// X, Y and Z point along the positive axes; the r-prefixed values point along the negative
        /// axes.
        /// </summary>
        public Direction direction;
        /// <summary>
        /// End point of the preview line. One coordinate of the position is replaced by ±200, so
        /// for an object at (5,3,7) with X the line runs to (200,3,7), 195 units long.
        /// </summary>
        [HideInInspector] public Vector3 fwd = new Vector3(0, 0, 0);
        public bool DrawGizmo;
        /// <summary>
        /// Requests a snap; it is cleared only after the ray hits, so a miss is retried on every
        /// gizmo draw.
        /// </summary>
        public bool isStart = false;
        public int Distance = 200;
        public Ray ray = new Ray();
    }

    public reclinefloor reclineFloor;

    //PlayerPrefs
    [Serializable]
    public class Prefs
    {
        public bool DeletePrefs;
    }

    public Prefs playerPrefs;

    [Serializable]

    public class BrakeZones
    {
        public bool Show;

        public Color GizmoColor;

    }

    public BrakeZones brakeZones;

    private void OnDrawGizmos()
    {
        if (brakeZones.Show)
        {
            if (gameObject.tag == "Triggers")
            {

                foreach (Transform obj in gameObject.transform)
                {
                    Gizmos.color = brakeZones.GizmoColor;
                    // The child's localScale is used as the cube size.
                    Gizmos.DrawCube(obj.transform.position, obj.transform.localScale);
                }
            }else
            {
                // Show is switched off on an object without the Triggers tag.
                brakeZones.Show = false;
                
            }
        }


        //PlayerPrefs..
        if (playerPrefs.DeletePrefs)
        {
            // Removes every key, including the menu's money, trucks and FirstEnter, so the next
            // start counts as a first launch.
            PlayerPrefs.DeleteAll();
            Debug.Log("Deleted All Prefs.");
            // Reset so the deletion happens only once.
            playerPrefs.DeletePrefs = false;
        }

        //Recline..
        if (reclineFloor.DrawGizmo && !reclineFloor.isStart)
        {
            //X
            if (reclineFloor.direction == reclinefloor.Direction.X)
            {
                reclineFloor.fwd = new Vector3(200, transform.position.y, transform.position.z);
            }
            //Y
            else if (reclineFloor.direction == reclinefloor.Direction.Y)
            {
                reclineFloor.fwd = new Vector3(transform.position.x, 200, transform.position.z);
            }
            //Z
            else if (reclineFloor.direction == reclinefloor.Direction.Z)
            {
                reclineFloor.fwd = new Vector3(transform.position.x, transform.position.y, 200);
            }
            //rX
            else if (reclineFloor.direction == reclinefloor.Direction.rX)
            {
                reclineFloor.fwd = new Vector3(-200, transform.position.y, transform.position.z);
            }
            //rY
            else if (reclineFloor.direction == reclinefloor.Direction.rY)
            {
                reclineFloor.fwd = new Vector3(transform.position.x, -200, transform.position.z);
            }
            //rZ
            else if (reclineFloor.direction == reclinefloor.Direction.rZ)
            {
                reclineFloor.fwd = new Vector3(transform.position.x, transform.position.y, -200);
            }

            Gizmos.color = Color.green;
            Gizmos.DrawLine(transform.position, reclineFloor.fwd);

        }
        if (reclineFloor.isStart && !reclineFloor.DrawGizmo)
        {
            //X
            if (reclineFloor.direction == reclinefloor.Direction.X)
            {
                reclineFloor.ray.direction = new Vector3(1, 0, 0);
            }
            //Y
            else if (reclineFloor.direction == reclinefloor.Direction.Y)
            {
                reclineFloor.ray.direction = new Vector3(0, 1, 0);
            }
            //Z
            else if (reclineFloor.direction == reclinefloor.Direction.Z)
            {
                reclineFloor.ray.direction = new Vector3(0, 0, 1);
            }
            //rX
            else if (reclineFloor.direction == reclinefloor.Direction.rX)
            {
                reclineFloor.ray.direction = new Vector3(-1, 0, 0);
            }
            //rY
            else if (reclineFloor.direction == reclinefloor.Direction.rY)
            {
                reclineFloor.ray.direction = new Vector3(0, -1, 0);
            }
            //rZ
            else if (reclineFloor.direction == reclinefloor.Direction.rZ)
            {
                reclineFloor.ray.direction = new Vector3(0, 0, -1);
            }

            reclineFloor.ray.origin = transform.position;
            RaycastHit hit;

            // The ray starts at the object and reaches at most Distance units along the chosen
            // unit axis.
            if (Physics.Raycast(reclineFloor.ray, out hit, reclineFloor.Distance))
            {
                transform.position = hit.point;
                Vector3 offset = transform.position;
                // Lifted 0.1 above the hit point, so a hit at (2,0,4) leaves the object at
                // (2,0.1,4).
                offset.y += 0.1f;
                transform.position = offset;
                reclineFloor.isStart = false;
            }

        }
    }
}
