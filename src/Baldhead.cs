using UnityEngine;

public class Baldhead : MonoBehaviour
{
    public Transform target;
    public Transform body;
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        //These line setup the position of the baldhead to the player of the game object
        transform.position = new Vector3(body.position.x, body.position.y, 1);
    }
    //When the player is near the baldhead gun will track the player
    //The lines of code make the rotation of gun face the player
    void TargetPlayer()
    {
        Vector3 direction = target.position - transform.position;
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if(collision.gameObject.name == "Jhony")
        {
            
                //player near the baldhead gun rotation is equal to the players position
                TargetPlayer();
      
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        //The gun of the baldhead will return to its original rotation when no longer in player proximity
        transform.rotation = body.rotation;
    }
}
