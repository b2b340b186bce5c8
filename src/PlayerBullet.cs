using UnityEngine;

/// <summary>
/// Player projectile that moves along its local right axis and expires after `range` seconds. On
/// any collision it is destroyed. Before that, it damages a destructible on layer 6, or deals
/// `damage` to an enemy on layer 9.
/// </summary>
public class PlayerBullet : MonoBehaviour
{
    public float speed = 25;
    public float range = 2;
    public int damage = 15;

    private void Start()
    {
        Destroy(gameObject, range);
    }

    private void Update()
    {
        transform.position += transform.right * speed * Time.deltaTime;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.layer == 6)
        {
            collision.gameObject.GetComponent<DestructibleObject>().GetDamage();
        }
        else if (collision.gameObject.layer == 9)
        {
            collision.gameObject.GetComponent<EnemyBasics>().GetDamage(damage);
        }

        // Runs for every collision, so walls and other layers also stop the bullet.
        Destroy(gameObject);

    }
}
