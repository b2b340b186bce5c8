/*
 * Walks an enemy back and forth along `waypoints`, turning it to face the next point. While
 * `patrolSpeed` is above zero it moves at that many units per second. Other scripts pause it by
 * setting `patrolSpeed` to `stunnedSpeed` and resume it with `resetPatrolSpeed`.
 */
using UnityEngine;

public class EnemyPatrol : MonoBehaviour
{
    public Transform[] waypoints;
    public float patrolSpeed = 2;
    public float resetPatrolSpeed = 2;
    public float stunnedSpeed;
    public bool isStunned;
    
    private int waypointIndex;
    /// <summary>
    /// +1 walks forward through the array and -1 walks back.
    /// </summary>
    private int pathDirection = 1;

    private void Start()
    {
    }
    private void Update()
    {
        Patrol();
        IsMoving();
    }

    /// <summary>
    /// The animation follows speed rather than actual motion, so setting the speed to 0 both halts
    /// patrol and switches to idle.
    /// </summary>
    private void IsMoving()
    {
        if(patrolSpeed <= 0)
        {
            gameObject.GetComponent<EnemyBasics>().EnemyAnimations.SetBool("IsMoving", false);
        }
        else
        {
            gameObject.GetComponent<EnemyBasics>().EnemyAnimations.SetBool("IsMoving", true);

        }
    }

    private void Patrol()
    {
        // A speed of zero or less skips movement and rotation entirely.
        if (patrolSpeed > 0)
        {
            if (waypoints.Length == 0)
            {
                return;
            }
            // MoveTowards never overshoots, so the enemy lands exactly on the waypoint and the
            // distance check below then passes.
            transform.position = Vector3.MoveTowards(transform.position, waypoints[waypointIndex].position, patrolSpeed * Time.deltaTime);
            if (Vector3.Distance(transform.position, waypoints[waypointIndex].position) < 1e-36f)
            {
                waypointIndex += pathDirection;

                // Bounces at either end. With 3 waypoints the order is 0, 1, 2, 1, 0, 1, and so
                // on: stepping past 2 resets to 1, and stepping below 0 resets to 0 with direction
                // +1.
                if (waypointIndex >= waypoints.Length)
                {
                    waypointIndex = waypoints.Length - 2;
                    pathDirection = -1;
                }

                if (waypointIndex < 0)
                {
                    waypointIndex = 0;
                    pathDirection = 1;
                }
            }
            TargetWaypoint();
        }
    }

    private void TargetWaypoint()
    {
        Vector3 direction = waypoints[waypointIndex].position - transform.position;
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }
}
