using System;

// The start: loads the title, then steps the frames that each typed line asks for and prints the
// screen after it, until the end of input.
public static class Program
{
    public static void Main()
    {
        Host.Start();
        Console.WriteLine(Host.Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Host.Step(line));
        }
    }
}
