using UnityEngine;

public class DragonStatueFloorTrap : MonoBehaviour
{
    public GameObject dragonStatue;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    //This method is used for detecting if the player is in the floor trap of the statue
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Jhony")
        {
            dragonStatue.GetComponent<DragonTrapShoot>().Shoot(); 
        }
    }
}
