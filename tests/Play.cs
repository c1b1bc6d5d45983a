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

    // Steps one frame at a time with the line's input until the screen shows the text.
    public static string Until(string line, string shown)
    {
        for (int i = 0; i < 8000; i++)
        {
            string screen = Host.Step(line);
            if (screen.Contains(shown))
            {
                return screen;
            }
        }
        throw new System.Exception("never shown: " + shown);
    }

    public static T Find<T>(string tag)
    {
        return GameObject.FindGameObjectWithTag(tag).GetComponent<T>();
    }
}
