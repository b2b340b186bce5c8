/*
 * Spinning pickup that turns about z at 50 degrees per second. When the object named "Jhony"
 * touches it, it shows the victory panel and destroys itself. BackToMainMenu loads the StartScreen
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Victory : MonoBehaviour
{
    public GameObject victoryPanel;
    private float rotationSpeed = 50f;

    public void BackToMainMenu()
    {
        SceneManager.LoadScene("StartScreen");
    }
    // Start is called before the first frame update
    void Start()
    {
        victoryPanel.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Scaling by deltaTime keeps the spin speed independent of frame rate.
        transform.Rotate(0f, 0f, rotationSpeed * Time.deltaTime);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.name=="Jhony")
        {
            victoryPanel.SetActive(true);
            Destroy(this.gameObject);
        }
    }
}
