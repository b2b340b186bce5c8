/*
 * Bullet that flies along its local right axis and removes itself after `range` seconds. With the
 * defaults, 25 × 2 gives at most 50 units of travel. On touching the player it applies its damage
 * and is destroyed.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour
{
    public float speed = 25;
    public float range = 2;
    public float damage = 5;

    private float amount;

    private void Start()
    {
        // The damage is copied once at spawn, so changing `damage` afterwards does not affect a
        // bullet already in flight.
        amount = damage;
        Destroy(gameObject, range);
    }

    private void Update()
    {
        transform.position += transform.right * speed * Time.deltaTime;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Any other collision leaves the bullet alive until its timed destroy runs.
        if (collision.gameObject.name == "Jhony")
        {
            collision.gameObject.GetComponent<Jhony>().GetDamage(amount);
            Destroy(gameObject);
        }    
    }
}
