/*
 * Plays an intro logo sequence and then reveals the main menu. Start resets the timer, plays the
 * logo sound only in the StartScreen scene, and either shows the canvas at once or after a
 * 12-second coroutine. Each frame, Update advances the timer and fades the logo, then its
 * backdrop, by lowering their alpha until each is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class IntroSceneManager : MonoBehaviour
{
    public AudioSource logoSource;
    public AudioClip logoSound;

    public GameObject logo;
    public GameObject logoback;
    public GameObject canvas;
    public GameObject title;
    /// <summary>
    /// Seconds the logo stays fully visible before its fade begins.
    /// </summary>
    private float logoTime = 4;

    private float logoTimer;
    private void Start()
    {
        logoTimer = 0;

        if (SceneManager.GetActiveScene().name == "StartScreen")
        {
            logoSource.PlayOneShot(logoSound);
        }

        MainMenuStarter();
    }
    private void Update()
    {
        logoTimer += Time.deltaTime;
        ShowLogo();
    }

    private void ShowLogo()
    {
        if (logoback != null)
        {
                if (logo != null)
                {
                    if (logoTimer > logoTime)
                    {
                        // Alpha drops by 0.01 per frame, so the fade takes about 100 frames and
                        // its duration depends on frame rate.
                        logo.gameObject.GetComponent<SpriteRenderer>().color -= new Color(0f, 0f, 0f, 0.01f);
                        if (logo.gameObject.GetComponent<SpriteRenderer>().color.a <= 0)
                        {
                            Destroy(logo);
                        }
                    }
                }
                else
                {
                    // The backdrop starts fading only once the logo has been destroyed.
                    logoback.gameObject.GetComponent<SpriteRenderer>().color -= new Color(0f, 0f, 0f, 0.01f);
                    if (logoback.gameObject.GetComponent<SpriteRenderer>().color.a <= 0)
                    {
                        Destroy(logoback);
                        // The title audio is unmuted only when the backdrop disappears.
                        title.gameObject.GetComponent<AudioSource>().mute = false;
                    }
                }
        }
    }

    private void MainMenuStarter()
    {
        // If there is no backdrop, the menu canvas is shown immediately.
        if (logoback == null)
        {
            canvas.gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine(WaitToStart());
        }
    }

    private IEnumerator WaitToStart()
    {
        yield return new WaitForSeconds(12);
        canvas.gameObject.SetActive(true);
    }
}
