using UnityEngine;

public class Chest : MonoBehaviour
{
    //This is the variable that allows for the main chest to spawn its own rewards based on the index
    public GameObject[] chestReward;
    //This if the variable that allows for the interact button to appear on the corner when maincharacter is on the zone of the chest
    public GameObject interactPanel;
    //This is the variable that allows for the main chest to have its own animations for when it is opened and closed
    public Animator chestAnimations;
    //This allows for the spawn of the object that is going to spawn from the chest if possible
    public Transform rewardSpawn;
    //This the boolean variable that hs the check case on whether the chest is open
    public bool isChestOpen;
    //This is the boolean variable that has the check case on whether the main charcter is on the area detection of the chest or not
    public bool isOnArea;
    //This is the boolean variable that detects the case of whether a chest is opened for the first time or not
    public bool chestOpened;
    // Start is called before the first frame update
    void Start()
    {
        chestOpened = false;
        isChestOpen = false;
    }

    // Update is called once per frame
    void Update()
    {
        //This is the Player interact method that has an ability to open and close chests when the main character is on the area of the chest
        if (Input.GetKeyDown(KeyCode.Return) && isOnArea)
        {
            InteractWithChest();
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        //This method spawns the interact button on the corner of the screen when the player first touches on the radius of the player to chest reward
        if(collision.gameObject.name == "Jhony")
        {
            interactPanel.SetActive(true);
        }
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        //This method is used to detect if the main character is within the area radius of the chest game object but does not destroy the game object when the player leaves
        if (collision.gameObject.name == "Jhony")
        {
            isOnArea = true;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        //This method destroys the created interactpanel when the player is not within the chest reward radius
        if (collision.gameObject.name == "Jhony")
        {
            interactPanel.SetActive(false);
            isOnArea = false;
        }
    }
    //This is the method that allows for the interaction of the chest with the player
    void InteractWithChest()
    {
        //This is the boolean onCondition check case to see if open the chest or not
        if (!isChestOpen)
        {
            OpenChest();
        }
        else
        {
            CloseChest();
        }
    }
    //This is the method that allows for the chest to open
    void OpenChest()
    {
        chestAnimations.SetBool("IsOpen", true);
        if (!chestOpened)
        {
            Instantiate(chestReward[Random.Range(0, chestReward.Length)], rewardSpawn.position, rewardSpawn.rotation);
        }
        chestOpened = true;
        isChestOpen = true;
    }
    //This is the method that allows for the chest to close
    void CloseChest()
    {
        isChestOpen = false;
        chestAnimations.SetBool("IsOpen", false);
    }
}
