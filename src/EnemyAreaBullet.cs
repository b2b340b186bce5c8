using UnityEngine;

public class EnemyAreaBullet : MonoBehaviour
{
    public float rangeIncreaseSpeed = 0.0001f;
    public float areaIncreaseSpeed = 0.3f;
    public float damage = 70f;
    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, 0.5f);
    }

    // Update is called once per frame
    void Update()
    {
        gameObject.transform.localScale += new Vector3(rangeIncreaseSpeed, areaIncreaseSpeed, 0);
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        //Detects if player hits the circular area so player will get hurt
        if (collision.gameObject.name == "Jhony")
        {
            collision.gameObject.GetComponent<Jhony>().GetDamage(damage);
            //Sets x,y, and z position of vector direction variable
            Vector3 direction = (transform.position - collision.gameObject.GetComponent<Jhony>().transform.position).normalized;
            collision.gameObject.GetComponent<Jhony>().GetHit(direction); // Gets Jhony's rigidbody then moves him a certain direction if hitted
        }

    }
}
