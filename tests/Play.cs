using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in statics: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    // From the title into the match scene, as pad 1 does it.
    public static string ToMatch()
    {
        Host.Start();
        return Host.Step("1 Joystick1Button0");
    }

    // Into the match and through its countdown.
    public static void ToStart()
    {
        ToMatch();
        Until("1", "CountDown: スタート");
    }

    public static string Until(string line, string shown)
    {
        return Until(line, screen => screen.Contains(shown));
    }

    // Steps one frame at a time with the line's input until the screen, or the game, is so.
    public static string Until(string line, System.Func<string, bool> done)
    {
        for (int i = 0; i < 8000; i++)
        {
            string screen = Host.Step(line);
            if (done(screen))
            {
                return screen;
            }
        }
        throw new System.Exception("never so: " + line);
    }

    public static WarriorManager Squad(string name)
    {
        return Object.FindObjectsOfType<WarriorManager>().First(squad => squad.gameObject.name == name);
    }

    public static Tower TowerAt(float x, float z)
    {
        return Object.FindObjectsOfType<Tower>().First(tower => tower.transform.position.x == x && tower.transform.position.z == z);
    }

    public static T Find<T>(string tag)
    {
        return GameObject.FindGameObjectWithTag(tag).GetComponent<T>();
    }
}
