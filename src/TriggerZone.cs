/*
 * Forwards four moments to inspector events: explicit Activate and Deactivate calls, and a
 * collider tagged PlayerCollider entering or leaving this object's trigger. With onceTriggered
 * set, each event fires at most once, tracked by its own flag, so the first entry blocks later
 * entries but not the first exit. In the editor, a red wire box marks the zone.
 */
using UnityEngine;
using UnityEngine.Events;

public class TriggerZone : MonoBehaviour
{
    [Space(10f)]

    public UnityEvent OnActivateEvent;
    public UnityEvent OnDiactivateEvent;
    public UnityEvent OnPlayerEnter;
    public UnityEvent OnPlayerExit;

    [Tooltip("Exec each event only once")]
    public bool onceTriggered = true;

    private bool OnActivateEventTriggered = false;
    private bool OnDiactivateEventTriggered = false;
    private bool OnPlayerEnterTriggered = false;
    private bool OnPlayerExitTriggered = false;



    private void Awake()
    {
        // All flags start cleared, so each once-only event can fire a single time over the
        // object's lifetime.
        OnActivateEventTriggered = false;
        OnDiactivateEventTriggered = false;
        OnPlayerEnterTriggered = false;
        OnPlayerExitTriggered = false;
    }

    public void Activate()
    {
        if (OnActivateEvent != null)
        {
            if (onceTriggered)
            {
                if (!OnActivateEventTriggered)
                {
                    OnActivateEvent.Invoke();
                    OnActivateEventTriggered = true;
                }
            } else
            {
                OnActivateEvent.Invoke();
            }
        }
    }

    public void Deactivate()
    {
        if (OnDiactivateEvent != null)
        {
            if (onceTriggered)
            {
                if (!OnDiactivateEventTriggered)
                {
                    OnDiactivateEvent.Invoke();
                    OnDiactivateEventTriggered = true;
                }
            } else
            {
                OnDiactivateEvent.Invoke();
            }
        }
    }

    private void OnTriggerEnter(Collider collision)
    {
        // The tag is compared on the GameObject of the entering collider itself. Unity calls these
        // handlers only when one of the two colliders is a trigger and a Rigidbody is involved.
        if (collision.CompareTag("PlayerCollider"))
        {
            if (OnPlayerEnter != null)
            {
                if (onceTriggered)
                {
                    if (!OnPlayerEnterTriggered)
                    {
                        OnPlayerEnter.Invoke();
                        OnPlayerEnterTriggered = true;
                    }
                } else
                {
                    OnPlayerEnter.Invoke();
                }
            }
        }
    }

    private void OnTriggerExit(Collider collision)
    {
        if (collision.CompareTag("PlayerCollider"))
        {
            if (OnPlayerExit != null)
            {
                if (onceTriggered)
                {
                    if (!OnPlayerExitTriggered)
                    {
                        OnPlayerExit.Invoke();
                        OnPlayerExitTriggered = true;
                    }
                } else
                {
                    OnPlayerExit.Invoke();
                }
            }
        }
    }

    private void OnDrawGizmos()
    {
        Collider zoneCollider = GetComponent<Collider>();
		Gizmos.color = Color.red;

        // The box is centred on the transform position and sized by the collider's world-space
        // bounds, so a Collider is needed on this same object.
        Gizmos.DrawWireCube(transform.position, zoneCollider.bounds.size);
    }
}
