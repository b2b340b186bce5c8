using UnityEngine;

public class Dragon : MonoBehaviour
{
    public float chaseSpeed = 4f;
    public float patrolSpeed = 2f;
    public Transform[] waypoints;
    private int waypointIndex;
    private int pathDirection = 1;
    private bool isPlayerDetected;
    public AudioSource DragonAudio;
   
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        LookForPlayer();
    }
    //This method is used to guide the enemy to go the the waypoint that sets in the inspector
    void Patrol()
    {
        if (waypoints.Length == 0)
        {
            return;
        }
        //Movement of the enemy for patrol
        transform.position = Vector3.MoveTowards(transform.position, waypoints[waypointIndex].position, patrolSpeed * Time.deltaTime);

        //If enemy is neough on the way point spawn position will increment the index of waypoint
        if (Vector3.Distance(transform.position, waypoints[waypointIndex].position) < 0.2f)
        {
            waypointIndex += pathDirection;
           //if he index is greater than or equal to the length of waypoints will revert the index to zero
            if (waypointIndex >= waypoints.Length)
            {
                waypointIndex = 0;
            }
        }

        TargetWaypoint();
    }
    //This method is used to targer the waypoint where he is going to on the way
    void TargetWaypoint()
    {
        Vector3 difference = waypoints[waypointIndex].position - transform.position;
        float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.AngleAxis(rotationZ, Vector3.forward);
    }
    //This methos is used to chase the player when the player enter the enemy viciinty
    void ChasePlayer()
    {
        //This is the vector that makes the enemy chase the player by reducing the position vector of the enemy minus the position vector of the player
        Vector3 direction = (gameObject.GetComponent<EnemyBasics>().target.position - transform.position).normalized;
        //Move the enemy game object using the transformation of position from two vector 3 to one vect3 using the += some vector and multiplying two variable chasespeed and time.deltaTime
        transform.position += direction * chaseSpeed * Time.deltaTime;
        gameObject.GetComponent<EnemyAreaTurret>().Shoot();
    }
    //This method is used to determine to detect the player if the player not in enemy vicinity
    void LookForPlayer()
    {
        if (isPlayerDetected)
        {
            if (!gameObject.GetComponent<EnemyBasics>().target.GetComponent<Jhony>().isPlayerHidden)
            {
              ChasePlayer();
            }
        }
        else
        {
            Patrol();
        }
    }
    //This method determines the enemy vicinity if the player is within the enemy vicinity it will run the chase the player method
    private void OnTriggerEnter2D(Collider2D collision)
    {
        //This method detects the player if is on enemy viicinity
        if (collision.gameObject.name == "Jhony")
        {
            gameObject.GetComponent<EnemyBasics>().audioSource.PlayOneShot(gameObject.GetComponent<EnemyBasics>().attackSound);
        }
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Jhony")
        {
     if (!collision.gameObject.GetComponent<Jhony>().IsPlayerHidden())
        {
                UnMuteDragon();
                if (collision.gameObject.GetComponent<Jhony>().isSuper)
                {
                    collision.gameObject.GetComponent<Jhony>().UnMuteSuperAudio();
                }
                isPlayerDetected = true;
                gameObject.GetComponent<EnemyBasics>().EnemyAnimations.SetBool("IsMoving", true);
            }
            if (collision.gameObject.GetComponent<Jhony>().IsPlayerHidden())
        {
                MuteDragon();
                if (collision.gameObject.GetComponent<Jhony>().isSuper)
                {
                    collision.gameObject.GetComponent<Jhony>().UnMuteSuperAudio();
                }
                isPlayerDetected = false;
                gameObject.GetComponent<EnemyBasics>().EnemyAnimations.SetBool("IsMoving", false);
        }
        }

    }
    //This method determines the enemy vicinity if the player is outside the enemy vicinity it will stop chasing the player
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Jhony")
        {
            MuteDragon();
            if (collision.gameObject.GetComponent<Jhony>().isSuper)
            {
                collision.gameObject.GetComponent<Jhony>().UnMuteSuperAudio();
            }
            isPlayerDetected = false;
            gameObject.GetComponent<EnemyBasics>().EnemyAnimations.SetBool("IsMoving", false);
        }

    }
    public void UnMuteDragon()
    {
        DragonAudio.mute = false;
     
    }
    public void MuteDragon()
    {
        DragonAudio.mute = true;
    }
    }
