using UnityEngine;

public class CorridorDetector : MonoBehaviour
{
    //This variable is used to check if the player is the corridor zone or not
    public bool isPlayerDetected;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    //The following lines are used for the isPlayerDedected variable if they are or not
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Jhony")
        {
            isPlayerDetected = true;

        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Jhony")
        {
            isPlayerDetected = false;
        }

    }
}
