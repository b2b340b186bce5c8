using UnityEngine;

public class EnemyAttackMelee : MonoBehaviour
{
    public float hitDamage;
    private float amount;
    // Start is called before the first frame update
    void Start()
    {
        amount = hitDamage;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    //This method is used for the enemy attack core of the enemy
    //Detects if enemy collides with Jhony so Jhony will get damaged and will GetHit method
    void OnCollisionStay2D(Collision2D collision)
    { //PlayerCollide
        if (collision.gameObject.name == "Jhony" && !collision.gameObject.GetComponent<Jhony>().isSuper)
        {
            gameObject.GetComponent<EnemyMovementChase>().MeleeAttack();
            collision.gameObject.GetComponent<Jhony>().GetDamage(amount);
            Vector3 kDirection = collision.gameObject.transform.position - transform.position;
            kDirection = -kDirection.normalized; // Formula to normalized the direction vector
            collision.gameObject.GetComponent<Jhony>().GetHit(kDirection);
        }
        //CollidingWithWalls
        if (collision.gameObject.layer == 6)
        {
            gameObject.GetComponent<EnemyMovementChase>().chaseSpeed = 1.0f;
            gameObject.GetComponent<EnemyMovementChase>().MeleeAttack();
            collision.gameObject.GetComponent<DestructibleObject>().GetDamage();
        }
    }
    //This method will return back its origin chasespeed when it is kncoked away from its position
    void OnCollisionExit2D(Collision2D collision)
    {
        gameObject.GetComponent<EnemyMovementChase>().chaseSpeed = gameObject.GetComponent<EnemyMovementChase>().resetSpeed;
    }
}
