/*
 * Drives the game from typed lines and prints what it would show. Start registers the three scene
 * builders once, empties the list of played sounds and loads build index 0. Each Step reads one
 * line into held keys, axes and mouse buttons, hands them to Input.Hold and runs Engine.Step that
 * many times before returning Screen. Screen lists the active scene's texts, images, healers,
 * towers and squads, plus every sound since the previous Screen, which it then empties. The held
 * input stays in place between lines until the next readable line replaces it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part that the stand-in leaves to its host: the scenes in build order, the pads,
/// keys and mouse read from typed lines, and what the screen shows.
/// </summary>
public static class Host
{
    public static void Start()
    {
        // Builders are registered only while the build list is empty, so a repeated Start does not
        // register them a second time.
        if (SceneManager.sceneCountInBuildSettings == 0)
        {
            // Registration order gives the build indices, so Title is the scene that LoadScene(0)
            // opens.
            SceneManager.AddToBuild("Title", Scenes.BuildTitle);
            SceneManager.AddToBuild("Description", Scenes.BuildDescription);
            SceneManager.AddToBuild("Main", Scenes.BuildMain);
        }
        // Emptied here so the first Screen shows only sounds from the newly loaded title.
        AudioSource.Played.Clear();
        SceneManager.LoadScene(0);
    }

    // A line is a number of frames, then what is held through them: KeyCode names
    // (Joystick1Button3), axes (Horizontal1=-1) and mouse buttons at a screen point (Mouse0@320,200).
    public static string Step(string line)
    {
        List<KeyCode> keys = new List<KeyCode>();
        Dictionary<string, float> axes = new Dictionary<string, float>();
        List<int> buttons = new List<int>();
        // Starts from the last position, so a line with no Mouse word leaves the pointer where it
        // was.
        Vector3 mouse = Input.mousePosition;
        // Extra spaces are dropped; an empty line leaves no words, and words[0] then throws
        // IndexOutOfRangeException, which the catch turns into the usage message.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames;
        try
        {
            // A zero or negative count still holds the line's input but steps no frame.
            frames = int.Parse(words[0]);
            foreach (string word in words.Skip(1))
            {
                // "Mouse0@320,200" splits into Mouse0, 320 and 200; "Horizontal1=-1" splits into
                // Horizontal1 and -1.
                string[] parts = word.Split('=', '@', ',');
                // The '=' test comes first, so any word with '=' is read as an axis even if it
                // starts with Mouse.
                if (word.Contains('='))
                {
                    axes[parts[0]] = float.Parse(parts[1], CultureInfo.InvariantCulture);
                }
                else if (word.StartsWith("Mouse"))
                {
                    // Substring(5) drops "Mouse", so "Mouse0" gives button 0; a bare "Mouse" fails
                    // int.Parse and "Mouse0" without "@x,y" has no parts[1], and both land in the
                    // catch.
                    buttons.Add(int.Parse(parts[0].Substring(5)));
                    mouse = new Vector3(float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture), 0);
                }
                else
                {
                    // An unknown name makes Enum.Parse throw ArgumentException, which the catch
                    // handles.
                    keys.Add(Enum.Parse<KeyCode>(word));
                }
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            // Nothing is held or stepped for an unreadable line, so the input from the last good
            // line stays held.
            return "can't read \"" + line + "\": a number of frames, then keys, Axis=value or MouseN@x,y";
        }
        // Hold replaces all held input, so anything not named in this line is released; GetKeyDown
        // is true only on the first frame of the run, because each frame's end copies held into
        // heldBefore.
        Input.Hold(keys, axes, buttons, mouse);
        for (int i = 0; i < frames; i++)
        {
            // A scene change asked for during a frame takes effect at the end of that Step, so
            // later frames of the same line already run in the new scene.
            Engine.Step();
        }
        return Screen();
    }

    public static string Screen()
    {
        StringBuilder screen = new StringBuilder("[" + SceneManager.GetActiveScene().name + "]\n");
        // Only objects active in the hierarchy are found, in the order they were created.
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            screen.AppendLine(text.gameObject.name + ": " + text.text);
        }
        foreach (Image image in UnityEngine.Object.FindObjectsOfType<Image>())
        {
            // An Image without a sprite prints its name with nothing after the colon.
            screen.AppendLine(image.gameObject.name + ": " + image.sprite?.name);
        }
        foreach (AudioClip clip in AudioSource.Played)
        {
            screen.AppendLine("sound: " + clip.name);
        }
        // Each sound is printed once, by the first Screen after it played.
        AudioSource.Played.Clear();
        foreach (Wiseman wiseman in UnityEngine.Object.FindObjectsOfType<Wiseman>())
        {
            screen.AppendLine($"healer {wiseman.TeamID} at {wiseman.transform.position} MP {wiseman.ManaPoint} SP {wiseman.StaminaPoint}");
        }
        foreach (Tower tower in UnityEngine.Object.FindObjectsOfType<Tower>())
        {
            screen.AppendLine($"tower at {tower.transform.position}: team {tower.TeamId} HP {tower.HitPoint}");
        }
        foreach (WarriorManager squad in UnityEngine.Object.FindObjectsOfType<WarriorManager>())
        {
            // Every child of a squad is taken to carry a Warrior, as Squad in Scenes builds them;
            // the lazy query runs twice, once to count and once to list, over the same unchanged
            // state.
            IEnumerable<Warrior> living = squad.transform.Cast<Transform>().Select(t => t.GetComponent<Warrior>()).Where(w => !w.IsDeath);
            screen.AppendLine($"{squad.gameObject.name}: {living.Count()} living at " + string.Join(" ", living.Select(w => w.transform.position)));
        }
        return screen.ToString();
    }
}
