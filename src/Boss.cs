using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss : MonoBehaviour
{
    //These variables are used for the Boss movement where the speed is the variable that its used for the movement of speed. The Rigidbody2D is the boss movement after colliding with other object. The Direction is the direction of the boss the ChangeDirectionTimer is used to determine the time to change the direction of the boss
    public float speed = 3f;
    private Rigidbody2D bossRigidBody;
    public Vector3 direction;
    private float changeDirectionTimer;
    public float changeDirectionTime = 10000000;
    //These variable are used for the blackholeattack. The isPlayerDetected determines if the plater is within the area of the blackhole attack or not. The Prefab is a prefab that is used for the blackhole attack. The timeInArea is how the area detection of the player and shoots the once the threshold is reached
    public bool isPlayerDetected;
    public GameObject blackholePrefab;
    public float timeInArea;
    //These variable is used for the summon ability of the Boss and the healing ability too. The SummonPrefab is the prefab of the monster the Boss is generating. The SummonSpawn is the transform of the Boss child object spawns, it is an array because there are three spawn that the Boss summon
    public GameObject summonPrefab;
    public Transform[] summonSpawn;
    //This are the variables that makes the health of the Boss to increase and the array of transforms that the boss teleports when it heals
    public int healAbilityAmount = 15;
    private int escapeCounter;
    public Transform[] escapePositions;
    private int nextPosition;
    private float healthChecker;

    //This Awake method makes the game object of the Boss to be inactive and once the player is far enough from the room of the Boss the game object will now active this is how the Boss is being implemented into the game starto
    private void Awake()
    {
        gameObject.SetActive(false);
    }
    // Start is called before the first frame update
    void Start()
    {
        //This lines setup the enemy rigidbody and the direction of his movements and set the game object active when the player is near the boss and causing the start method
        gameObject.SetActive(true);
        bossRigidBody = GetComponent<Rigidbody2D>();
        healthChecker = gameObject.GetComponent<EnemyBasics>().hp;
        changeDirectionTimer = 0;
    }

    // Update is called once per frame
    void Update()
    {
        changeDirectionTimer += Time.deltaTime;
        RePosition();
        Wander();
        if(escapeCounter > 3)
        {
            StartCoroutine(SummonMonsters());
        }
        if(nextPosition > 2)
        {
            nextPosition = 0;
        }
        EscapeHeal();
    }
    //This method provides to execute the start method when it called in the game name starto
    public void Starto()
    {
        Start();
    }
    //This method provides a reposition if the boss is out of the room of the boss
    void RePosition()
    {
        if(transform.position.x <= 29 || transform.position.x >=  185)
        {
            transform.position = new Vector3(100, 2);
        }
        if(transform.position.y >= 63 || transform.position.y <= -60)
        {
            transform.position = new Vector3(100, 2);
        }
    }
    //This method heals the boss with the number move by the parameter
    void Heal(int amount)
    {
        gameObject.GetComponent<EnemyBasics>().hp += amount;
    }
    void EscapeHeal()
    {
        if(healthChecker - gameObject.GetComponent<EnemyBasics>().hp >= 100)
        {
           
            transform.position = escapePositions[nextPosition].position;
            nextPosition++;
            StartCoroutine(SummonMonsters());
            Heal(healAbilityAmount);
     
            healthChecker = gameObject.GetComponent<EnemyBasics>().hp;
        }
    }
    //This method is used for the intance of the monsters making amount of minions stated below comments
    IEnumerator SummonMonsters()
    {
        gameObject.GetComponent<EnemyBasics>().EnemyAnimations.SetTrigger("Summon");
        int index = 0;
        int delay = Random.Range(5, 11);
        escapeCounter = 0;
        //This for loop is used to make spawn 3 monsters of the Boss is 2 times with the delay of the numbers choice randomly between 5 to 10
        for (var i = 0; i <  2; i++)
        {
            for (var j = 0; j < 3; j++)
            {
                Instantiate(summonPrefab,summonSpawn[index].position, summonSpawn[index].rotation);
                index++;
            }
            index = 0;
            yield return new WaitForSeconds(delay);
        }
        
    }
    //This method is use for the wander of the boss through the map
    void Wander()
    {
        //If player is not detected wander if it is detected not wander
        if (!isPlayerDetected)
        {
            gameObject.GetComponent<EnemyBasics>().EnemyAnimations.SetBool("IsMoving", true);
            transform.position += direction * speed * Time.deltaTime;

            if(changeDirectionTimer > changeDirectionTime)
            {
                direction = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f));
                changeDirectionTimer = 0;
            }
            
        }
       
    }
    //This update makes the Boss follow the player
    void TargetPlayer()
    {
        gameObject.GetComponent<EnemyBasics>().EnemyAnimations.SetBool("IsMoving", false);
        Vector3 difference = gameObject.GetComponent<EnemyBasics>().target.position - transform.position;
        float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.AngleAxis(rotationZ, Vector3.forward);
    }
    //This OnCollisionEnter2D method is used the the change the direction of the enemy if the enemy collides with a non destructible object this makes sure that the enemy keeps walking through the map 
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.layer == 10)
        {
            direction = -(collision.gameObject.transform.position - transform.position).normalized;
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Jhony")
        {
         isPlayerDetected = true;
        }
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Jhony")
        {
            TargetPlayer();
            timeInArea += Time.deltaTime;
            if(timeInArea >= 4)
            {
                gameObject.GetComponent<EnemyBasics>().audioSource.PlayOneShot(gameObject.GetComponent<EnemyBasics>().attackSound);
                BlackHoleAttack();
            }
       
        }

    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if(collision.gameObject.name == "Jhony")
        {
            isPlayerDetected = false;
            timeInArea = 0;
            escapeCounter++;
        }
       
    }
    //This makes spawns the blackhole after some time staying in the player detector
    void BlackHoleAttack()
    {
        if(!gameObject.GetComponentInChildren<BossCloseCombat>().onCloseRange)
        {
            Vector3 Spawn = (transform.position + gameObject.GetComponent<EnemyBasics>().target.transform.position) / 2;
            gameObject.GetComponent<EnemyBasics>().EnemyAnimations.SetTrigger("Summon");
            Instantiate(blackholePrefab, Spawn, Quaternion.identity);
        }
        timeInArea = 0;
        
    }


}
