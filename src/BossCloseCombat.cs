using UnityEngine;

public class BossCloseCombat : MonoBehaviour
{
    public float hitDamage = 20f;
    private int reactionOdss;
    public bool onCloseRange;
    private float impulseForce = 100;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    //This method is used for the bosh close combat s this is where the boss decides if he is using or not using his close combat special moves
    public void CloseCombat()
    {
        //This condition allows the boss to use his specia moves if the player is within a certain range collide range
        if(onCloseRange)
        {
            //This makes a random number for a certain chance for the boss to used his special moves
            reactionOdss = Random.Range(0, 1000);
            //if boss picks this number he will do the teleport move
            if(reactionOdss > 980)
            {
                Teleport();
            }
            //if the boss picks this number he will use the impulse movement
            if (reactionOdss < 20)
            {
                ImpulseStrike();
            }
        }
    }
    //This method makes the boss have a moment that gives an impulse to the player so the player can not attack the boss during that time
    void ImpulseStrike()
    {
       
        Vector2 direction = (gameObject.GetComponentInParent<EnemyBasics>().target.position - transform.position).normalized;
        gameObject.GetComponentInParent<EnemyBasics>().enemyRigidBody.AddForce(direction * impulseForce, ForceMode2D.Impulse);
        
    }
    //This method makes the boss teleport
    void Teleport()
    {
        gameObject.GetComponentInParent<Boss>().transform.position = gameObject.GetComponentInParent<Boss>().transform.position + new Vector3(Random.Range(-10, 10), Random.Range(-10, 10));
    }
    //This method makes the boss do a close combat damage to the player
    void OnCollisionStay2D(Collision2D collision)
    {
        if(collision.gameObject.name == "Jhony")
        {
            collision.gameObject.GetComponent<Jhony>().GetDamage(hitDamage);
            Vector3 direction = (collision.gameObject.transform.position - transform.position);
            direction = -direction.normalized;
            collision.gameObject.GetComponent<Jhony>().GetHit(direction);
        }
     
    }
    //This method is used for the layer if the player is within that layer you have a chance to do a special moved
    void OnTriggerStay2D(Collider2D collision)
    {
        if( collision.gameObject.name == "Jhony")
        {
          
            onCloseRange = true;
            CloseCombat();
        }
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Jhony")
        {
           
            onCloseRange = false;
        }
    }
}
