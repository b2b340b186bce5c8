// Plays Level1 a frame per line of standard input. Each word on a line is a key pressed in that
// frame (J, K, E, N, Space, Alpha1, Alpha2, Escape, Return) or W, S, A, D for the movement axes;
// after each frame it prints the HUD and Jhony's state.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

bool quit = false;
Application.quitting += () => quit = true;
SceneManager.LoadScene("Level1");
Jhony jhony = Level1.Build();
string line;
while (!quit && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    Host.SetAxis("Vertical", Array.IndexOf(words, "W") >= 0 ? 1 : Array.IndexOf(words, "S") >= 0 ? -1 : 0);
    Host.SetAxis("Horizontal", Array.IndexOf(words, "D") >= 0 ? 1 : Array.IndexOf(words, "A") >= 0 ? -1 : 0);
    var keys = Array.ConvertAll(Array.FindAll(words, w => w is not ("W" or "S" or "A" or "D")), Enum.Parse<KeyCode>);
    Array.ForEach(keys, Host.Press);
    Host.Frame();
    Array.ForEach(keys, Host.Release);

    Level1Manager manager = jhony.mainCanvas.GetComponent<Level1Manager>();
    Console.WriteLine($"lives {jhony.livesCounter.text} | {jhony.streakText.text} | pistol {jhony.bulletsInPistolCounter.text} | mini {jhony.bulletsInMiniCounter.text}"
        + $" | hp potions {jhony.hpPotionsCounter.text} | hiding potions {jhony.hidingPotionsCounter.text} | hp {jhony.hp:0.#} | energy {jhony.energy:0.#}"
        + $" | weapon {(manager.miniImage.activeSelf ? "Mini" : "Pistol")} | position {jhony.transform.position} | scene {SceneManager.GetActiveScene().name}");
    if (SceneManager.GetActiveScene().name != "Level1")
    {
        break;
    }
    if (jhony == null)
    {
        jhony = Level1.Build();
    }
}
