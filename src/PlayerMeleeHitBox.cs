/*
 * Short-lived melee hit box. On collision it pushes back and damages layer-9 objects through
 * EnemyBasics, and damages layer-6 objects through DestructibleObject. It then plays a hit or miss
 * sound and destroys itself 0.1 seconds later.
 */
using UnityEngine;

public class PlayerMeleeHitBox : MonoBehaviour
{
    public AudioSource audioSource;
    public bool exists;
    public AudioClip noHit;
    public AudioClip hit;
    public bool wasHitSuccsesfull;
    public int damage;
    public int force;
    private bool hasStepped;
    private bool soundPlayed;
    private void Awake()
    {
        // Every strike starts as a miss; only a layer-9 collision turns it into a hit.
        wasHitSuccsesfull = false;
    }

    private void FixedUpdate()
    {
        // A collision of this physics step has registered by the next Update.
        hasStepped = true;
    }

    private void Update()
    {
        // The clip is chosen once, on the first frame after a physics step, by whether a layer-9
        // hit has registered by then.
        if (!hasStepped || soundPlayed)
        {
            return;
        }
        soundPlayed = true;
        if(wasHitSuccsesfull==false)
        {
            audioSource.PlayOneShot(noHit);
            Destroy(gameObject, 0.1f);
        }
        else
        {
            audioSource.PlayOneShot(hit);
            Destroy(gameObject, 0.1f);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.layer == 9)
        {
            wasHitSuccsesfull = true;
            // Unit vector from the enemy toward the hit box, handed to GetHit together with force.
            Vector3 direction = (gameObject.transform.position - collision.gameObject.GetComponent<EnemyBasics>().transform.position).normalized;
            collision.gameObject.GetComponent<EnemyBasics>().GetHit(direction, force);
            collision.gameObject.GetComponent<EnemyBasics>().GetDamage(damage);
        }
        
        if(collision.gameObject.layer==6)
        {
            collision.gameObject.GetComponent<DestructibleObject>().GetDamage();
        }
    }
}
