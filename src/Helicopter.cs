/*
 * Drives a Rigidbody helicopter each frame: rotor force ramps up while isDriving is set and down
 * otherwise, spins the helix and lifts the body while below maxY. Once within 10 units of maxY it
 * faces the path's current waypoint, and it advances that index near the next waypoint, wrapping
 * to the start. Awake caches the Rigidbody that Update uses, and path needs at least one waypoint.
 */
using UnityEngine;
using CyneVik.ActionShooter;

public class Helicopter : MonoBehaviour 
{
	public Transform helix;
    public bool isDriving = false;
	private GameObject main_Rotor_GameObject;
    private GameObject tail_Rotor_GameObject;
    private float force = 0f;
    public float speedAcceleration = 10f;
    public float maxForce = 20f;

    public Transform COM;

    private Rigidbody rigidbody = null;

    public PathSystem path;

    private float rotor_Rotation = 0f;
    [SerializeField] private int m_currentWaypoint = 0;
    private int m_nextWaypoint;

    public int CurrentWaypoint 
    { 
        get
        {
            return m_currentWaypoint;
        }
        set
        {
            m_currentWaypoint = value;
            // Only values at or past the count wrap to 0; with 4 waypoints, setting 4 gives 0.
            if (m_currentWaypoint >= path.wayPoints.Count)
            {
                m_currentWaypoint = 0;
            }
        }      
    }

    public int NextWaypoint 
    { 
        get 
        {
            // Recomputed from the current index on every read, so the field holds no state of its
            // own.
            m_nextWaypoint = m_currentWaypoint + 1;
            if (m_nextWaypoint >= path.wayPoints.Count)
            {
                m_nextWaypoint = 0;
            }
            return m_nextWaypoint;
        }
    }
    public Vector3 CurrentWaypointPos
    {
        get
        {
            return path.wayPoints[m_currentWaypoint].waypoint.position;
        }
    }

    public Vector3 NextWaypointPos
    {
        get
        {
            return path.wayPoints[NextWaypoint].waypoint.position;
        }
    }  

    public float DistanceNextWaypoint
    {
        get
        {
            return Utils.Distance2D(transform.position, NextWaypointPos);
        }
    }

    public float maxY = 20f;

    private void Awake()
    {
        rigidbody = GetComponent<Rigidbody>();
    }

    private void Update()
    {
        // Rotor Control
        if (isDriving)
        {
            force += Time.deltaTime * speedAcceleration;
        }
        else
        {
            force -= Time.deltaTime * speedAcceleration;
        }
        // With speedAcceleration 10 and maxForce 20, full force takes 2 seconds of driving and 2
        // seconds to fall back to 0.
        force = Mathf.Clamp(force, 0 , maxForce);
        // The per-frame turn equals force in degrees, so spin speed follows the frame rate.
        helix.Rotate(0, force, 0);

        if (transform.position.y < maxY)
        {
            // Scaling by mass makes the lift acceleration the same for any Rigidbody mass, and by the
            // frame's time the same at any frame rate. Lift is only added below maxY.
            rigidbody.AddRelativeForce(Vector3.up * force * rigidbody.mass * Time.deltaTime, ForceMode.Impulse);
        }

        isHeight = transform.position.y > (maxY - 10);

        if (isHeight)
        {
            transform.LookAt(CurrentWaypointPos);
        }

        // The check uses the next waypoint, so the index moves on when the helicopter nears the
        // point after the one it faces.
        if (DistanceNextWaypoint < 10)
        {
            CurrentWaypoint += 1;
        }
	}

    bool isHeight = false;

    private void OnDrawGizmos()
    {
        if (Application.isPlaying)
        {
            Gizmos.DrawWireSphere(CurrentWaypointPos, 1);
        }
    }

}
