/*
 * Extra-life pickup that adds one to the player's lives when touched, unless the player is already
 * at `maxLives`.
 */
using UnityEngine;

public class Lives : MonoBehaviour
{
    public GameObject player;

    private void Start()
    {

    }
    private void Update()
    {
       
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Jhony")
        {
            // At the maximum the pickup is not used up, so it stays in the scene.
            if (collision.gameObject.GetComponent<Jhony>().lives < collision.gameObject.GetComponent<Jhony>().maxLives)
            {
                collision.gameObject.GetComponent<Jhony>().lives += 1;
                Destroy(gameObject);
            }
        }
    }
}
