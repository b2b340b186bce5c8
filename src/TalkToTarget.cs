/*
 * Talking character that, while the object named "Jhony" stands in its trigger, faces that player,
 * shows an interact panel and runs a dialogue on Return. Each Return does one of three things:
 * opens the box and types the first line letter by letter in a coroutine, completes a line still
 * being typed, or advances. After the last line the box closes and dialogueHasFinished is set.
 * Pressing C in the area moves the player's spawn to areaPosition, and leaving resets everything.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TalkToTarget : MonoBehaviour
{
    public Transform target;
    public GameObject interactPanel;
    public GameObject dialogueBox;
    public Text dialogueText;
    public string[] dialogue;
    /// <summary>
    /// Current line in dialogue; set back to 0 whenever a conversation opens or closes.
    /// </summary>
    private int index;
    /// <summary>
    /// Seconds between letters in TypeLine.
    /// </summary>
    public float wordSpeed;
    public bool dialogueHasFinished;
    public bool playerIsOnArea;

    /// <summary>
    /// Only "Intro", "Forest" or "Fountain" make C move the spawn; any other value does nothing.
    /// </summary>
    public string areaPosition;
    /// <summary>
    /// C pressed in the area, kept from the frame's Update until a physics step handles it.
    /// </summary>
    private bool spawnKeyPressed;
    private void Awake()
    {
        // Hidden at start so the first Return takes the opening branch.
        dialogueBox.SetActive(false);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        TalkToPlayer();
        spawnKeyPressed = playerIsOnArea && (spawnKeyPressed || Input.GetKeyDown(KeyCode.C));
    }

    void TargetPlayer()
    {
        Vector3 direction = target.position - transform.position;
        // Angle of the vector to the target about the z axis, so local x points at the player; a
        // target straight above gives 90 degrees.
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }

    public void TalkToPlayer()
    {
        if (playerIsOnArea == true && Input.GetKeyDown(KeyCode.Return))
        {
            
            
            if (dialogueBox.activeInHierarchy) // si estem dins del panell
            {
                // Typing in progress is detected by the shown text not yet matching the full line.
                if (dialogueText.text != dialogue[index]) // si el text mostrat és diferent del la posició de l'índex actual
                {
                    StopAllCoroutines(); // per de cop la coroutine, ja que estem a la meitat del type line
                    dialogueText.text = dialogue[index]; // s'escriu directament tota la linia 
                }
                else
                {
                    NextLine();
                }
            }
            else
            {
                // Cleared first because TypeLine appends to whatever is already shown.
                dialogueText.text = string.Empty;
                dialogueBox.SetActive(true);
                dialogueHasFinished = false;
                index = 0;
                // The dialogue array must hold at least one line, since TypeLine reads
                // dialogue[0].
                StartCoroutine(TypeLine());
            }
        }
    }


    IEnumerator TypeLine()
    {
        // The line is captured once when the loop starts, so a later change to index does not
        // alter the line being typed.
        foreach(char letter in dialogue[index].ToCharArray()) // ToCharArray -> Retorna una array amb les lletres de this line. ['H'][''']...
        {
            dialogueText.text += letter;
            yield return new WaitForSeconds(wordSpeed);
        }
    }
    void NextLine()
    {
        // With three lines, Return advances from index 0 and 1 and closes at 2.
        if (index < dialogue.Length - 1)
        {
            index++; // passem a la seguent linia
            dialogueText.text = string.Empty; // esborrem el text
            StartCoroutine(TypeLine());
        }
        else
        {
            ResetText();
        }
    }

    /// <summary>
    /// Also called when the player leaves, so a conversation never stays open outside the area.
    /// </summary>
    public  void ResetText()
    {
        StopAllCoroutines();
        index = 0;
        dialogueText.text = string.Empty;
        dialogueBox.SetActive(false);
        dialogueHasFinished = true;
    }

    void  OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Jhony")
        {
            playerIsOnArea = true;
            interactPanel.SetActive(true);
        }
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        
        if (collision.gameObject.name == "Jhony")
        {
            
            // Keeps facing the player on every physics step they remain inside.
            TargetPlayer();
            if (spawnKeyPressed)
            {
                spawnKeyPressed = false;
                if (areaPosition == "Intro")
                {
                    print("Spawn moved to intro.");
                    collision.gameObject.GetComponent<Jhony>().SetSpawnLocation("Intro");
                }
                if (areaPosition == "Forest")
                {
                    print("Spawn moved to forest.");
                    collision.gameObject.GetComponent<Jhony>().SetSpawnLocation("Forest");
                }
                if (areaPosition == "Fountain")
                {
                    print("Spawn moved to fountain.");
                    collision.gameObject.GetComponent<Jhony>().SetSpawnLocation("Fountain");
                }
            }
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Jhony")
        {
            playerIsOnArea = false;
            ResetText();
            interactPanel.SetActive(false);
        }
    }
}
