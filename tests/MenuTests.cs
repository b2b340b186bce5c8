/*
 * Covers the intro sequence, menu buttons that change scenes, pausing with Escape, and two
 * TextMeshPro sample components. Intro loads the named scene before building the
 * IntroSceneManager, because the first test shows the manager behaving differently in StartScreen
 * and MainMenu. It then advances one frame, so the assertions see the manager's start-up effects.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : SceneTest
{
    static IntroSceneManager Intro(string scene, bool withLogoBack)
    {
        SceneManager.LoadScene(scene);
        var intro = new GameObject("IntroManager").AddComponent<IntroSceneManager>();
        intro.logoSource = intro.gameObject.AddComponent<AudioSource>();
        intro.logoSound = Clip("logo");
        intro.logo = new GameObject("Logo");
        // Both logo sprites start at alpha 0.015; the fade assertions measure down from there.
        intro.logo.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.015f);
        intro.logoback = withLogoBack ? new GameObject("LogoBack") : null;
        // The null-conditional assignment skips adding the sprite when no logo back is requested.
        intro.logoback?.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.015f);
        intro.title = new GameObject("Title");
        intro.title.AddComponent<AudioSource>().mute = true;
        intro.canvas = new GameObject("MenuCanvas");
        intro.canvas.AddComponent<StartScreenManager>();
        Host.Frame();
        return intro;
    }

    [Fact]
    public void StartScreenFadesTheLogoThenShowsTheMenu()
    {
        IntroSceneManager intro = Intro("StartScreen", true);
        // The logo sound plays on the first frame while the menu canvas stays hidden.
        Assert.Same(intro.logoSound, intro.logoSource.played[0]);
        Assert.False(intro.canvas.activeSelf);
        // After four seconds the logo has faded to 0.005, while the logo back still holds its
        // starting alpha.
        Host.Frame(4);
        Assert.Equal(0.005f, intro.logo.GetComponent<SpriteRenderer>().color.a, 4);
        Assert.Equal(0.015f, intro.logoback.GetComponent<SpriteRenderer>().color.a, 4);
        // The logo is removed before the logo back starts fading, so the two fade one after the
        // other.
        Frames(2);
        Assert.True(intro.logo == null);
        Assert.Equal(0.005f, intro.logoback.GetComponent<SpriteRenderer>().color.a, 4);
        // Removing the logo back also unmutes the title audio.
        Host.Frame();
        Assert.True(intro.logoback == null);
        Assert.False(intro.title.GetComponent<AudioSource>().mute);
        // The canvas appears only once 8 seconds have passed since then: 7.8 is not enough, 0.2
        // more is.
        Host.Frame(7.8f);
        Assert.False(intro.canvas.activeSelf);
        Host.Frame(0.2f);
        Assert.True(intro.canvas.activeSelf);

        // In MainMenu the intro is skipped: the canvas is active at once and no logo sound plays.
        intro = Intro("MainMenu", false);
        Assert.True(intro.canvas.activeSelf);
        Assert.Empty(intro.logoSource.played);
    }

    [Fact]
    public void MenuButtonsLoadTheirScenesAndQuit()
    {
        var go = new GameObject("Menu");
        var menu = go.AddComponent<StartScreenManager>();
        var tutorial = go.AddComponent<TutorialManager>();
        var credits = go.AddComponent<CreditsManager>();
        // Each button paired with the scene it must leave active.
        foreach (var (press, scene) in new (Action, string)[]
        {
            (menu.PlayGame, "Level1"), (menu.PlayTutorial, "Tutorial"), (menu.PlayCredits, "Credits"),
            (tutorial.BackToMainMenu, "StartScreen"), (tutorial.PlayGame, "Level1"), (credits.BackToMainMenu, "MainMenu"),
        })
        {
            press();
            Assert.Equal(scene, SceneManager.GetActiveScene().name);
        }
        // ExitGame is observed through Application.quitting, and the handler is removed so later
        // tests do not flip this flag.
        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        menu.ExitGame();
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void EscapePausesAndResumesAndTheMenuButtonsWork()
    {
        Host.Frame();
        Assert.False(Manager.pausePanel.activeSelf);
        // Escape pauses the game, shows the panel and sets timeScale to 0.
        Tap(KeyCode.Escape);
        Assert.True(Level1Manager.isGamePaused && Manager.pausePanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        // Input given while paused must not move jhony.
        Host.SetAxis("Vertical", 1);
        Frames(5);
        Assert.Equal(Vector3.zero, jhony.transform.position);
        // A second Escape resumes, and the same input now moves jhony upward.
        Tap(KeyCode.Escape);
        Assert.False(Level1Manager.isGamePaused || Manager.pausePanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Frames(5);
        Assert.True(jhony.transform.position.y > 0);

        Manager.ShowControls();
        // One letter per entry of buttons, followed by controls: showing the controls turns the
        // first three off and the last two on, and hiding reverses it.
        Assert.Equal("FFFTT", string.Concat(Manager.buttons.Append(Manager.controls).Select(b => b.activeSelf ? 'T' : 'F')));
        Manager.HideControls();
        Assert.Equal("TTTFF", string.Concat(Manager.buttons.Append(Manager.controls).Select(b => b.activeSelf ? 'T' : 'F')));

        // Restart reloads whichever scene is active, Level1 or BossFight.
        Manager.Restart();
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        SceneManager.LoadScene("BossFight");
        Manager.Restart();
        Assert.Equal("BossFight", SceneManager.GetActiveScene().name);
        // Leaving for the main menu while paused must put timeScale back to 1.
        Tap(KeyCode.Escape);
        Manager.BackToMainMenu();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void DropdownSampleWritesBothValuesOrAnError()
    {
        var go = new GameObject("DropdownSample");
        var sample = go.AddComponent<DropdownSample>();
        var text = go.AddComponent<TextMeshProUGUI>();
        var plain = go.AddComponent<TMP_Dropdown>();
        var withPlaceholder = go.AddComponent<TMP_Dropdown>();
        // The sample's private fields are filled by name, so they must match the names
        // DropdownSample declares.
        Set(sample, "text", text);
        Set(sample, "dropdownWithoutPlaceholder", plain);
        Set(sample, "dropdownWithPlaceholder", withPlaceholder);
        // A value of −1 on the placeholder dropdown means no choice, which yields the error text.
        withPlaceholder.value = -1;
        sample.OnButtonClick();
        Assert.Equal("Error: Please make a selection", text.text);
        // Values 2 and 0 appear as "2 - 0" after the header line.
        plain.value = 2;
        withPlaceholder.value = 0;
        sample.OnButtonClick();
        Assert.Equal("Selected values:\n2 - 0", text.text);
    }

    [Fact]
    public void PhoneNumberValidatorFormatsDigitsAndRejectsTheRest()
    {
        var validator = new TMP_PhoneNumberValidator();
        string text = "";
        int pos = 0;
        // Ten digits typed one at a time; each accepted digit is returned unchanged.
        foreach (char digit in "5551234567")
        {
            Assert.Equal(digit, validator.Validate(ref text, ref pos, digit));
            // Once the area code reads "(555) ", a '-' is refused with char 0 and leaves text and
            // caret at 6.
            if (text == "(555) ")
            {
                Assert.Equal((char)0, validator.Validate(ref text, ref pos, '-'));
                Assert.Equal(("(555) ", 6), (text, pos));
            }
        }
        // The ten digits end as the 14-character "(555) 123-4567" with the caret at its end.
        Assert.Equal(("(555) 123-4567", 14), (text, pos));
        // An eleventh digit is not added to a complete number.
        validator.Validate(ref text, ref pos, '8');
        Assert.Equal("(555) 123-4567", text);
    }
}
