using UnityEngine;

public class EnemyBasics : MonoBehaviour
{
    //These variables uses to drop objects. The lootRewards is the prefab that becomes the reward of the enemy when the enemies takes lethal damage reaches 0 the loot will spawn and can be collected where the lootDropSpawn is the spawn location of the loot 
    public GameObject[] lootRewards;
    public Transform lootDropSpawn;
    //This are the variables for other features of the enemies the maxHp is the maximum hp of the enemy, the target is the transform the enemy is going to follow, the buletPrefab ia the object of enemy can intance the bulletSpawn is the tip of the bullet of the enemy, the enemyRigidbody is the rigidbody with push force of the enemy, the Animator is used to set the animations of the enemy and The audioSource is the sound attack enemy can make form bullet
    public float maxHp = 50f;
    public Transform target;
    public GameObject bulletPrefab;
    public Transform bulletSpawn;
    public Rigidbody2D enemyRigidBody;
    public Animator EnemyAnimations;
    public AudioSource audioSource;
    public AudioClip attackSound;
    //These variable are used for the gethit method for the direction when the player hits the enemy using dash or abilty will also use getdamage when hit applicable with some environment objexts
    public float hp;
    public bool isInvincible;
    public int hitDamage;
    public Vector3 hitDirection;
    public int hitForce;
    // Start is called before the first frame update
    void Start()
    {
        //This line provides that the instantiation of the game object is equal to the max hp
        hp = maxHp;
    }

    // Update is called once per frame
    void Update()
    {
        //This method is used to determine if the enemy dies if the hp reaches the 0 or lower than 0
        Die();
    }


    //This method is used to get the hit for the jhony when the player presses dash has a direction if jhony is hitting
    public void GetHit(Vector3 dir, int force)
    {
        enemyRigidBody.AddForce(dir * force, ForceMode2D.Impulse);
    }
    //This Method reduces the enemy hp by the damage amount
    public void GetDamage(int damage)
    {
        print("got damaged");
        //Is false under condition isInvincible, when the enemy in invincible state is true the enemy did not aceept any damage direct from the player
        if (!isInvincible)
        {
            hp -= damage;
        }
    }
    //This method determines if the enemy hp is equal to 0 or less than 0 the die method will destroy the enemy
    void Die()
    {
        if (hp <= 0f)
        {
            DropLoot();
            target.gameObject.GetComponent<Jhony>().superStreak++;
            Destroy(gameObject);
        }
    }
    //This method is used to make the enemy drop loot when they have a chance to do so
    //It instantiate (spawns) a reward for the player under a certain chance
    void DropLoot()
    {
        Instantiate(lootRewards[Random.Range(0, 2)], lootDropSpawn.position, lootDropSpawn.rotation);
    }
    private void OnCollisionStay2D(Collision2D collision)
    {
        //This method causes damage and hit when the player is on super streak and hits the enemies
        if (gameObject.name != "Golem")
        {
            if (collision.gameObject.name == "Jhony" && collision.gameObject.GetComponent<Jhony>().isSuper)
            {
                if(collision.gameObject.GetComponent<Jhony>().playerRigidbody2D.velocity.magnitude != 0)
                {
                    hitDirection = (collision.gameObject.GetComponent<Jhony>().transform.position - transform.position).normalized;
                    GetHit(hitDirection, hitForce);
                    GetDamage(hitDamage);
                }
               
                
            }
        }
        
    }

  

}
