using UnityEngine;

public class CutSceneDetector : MonoBehaviour
{
    //This variable is used to check if the player is the cutscene zone or not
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

    private void OnTriggerStay2D(Collider2D collision)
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
