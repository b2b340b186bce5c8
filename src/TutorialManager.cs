/*
 * Tutorial-scene button handlers that load the StartScreen or Level1 scene by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialManager : MonoBehaviour
{
    public void BackToMainMenu()
    {
        SceneManager.LoadScene("StartScreen");
    }
    public void PlayGame()
    {
        SceneManager.LoadScene("Level1");
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
