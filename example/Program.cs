using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part: loads the menu, then plays the commands read from standard input and prints
/// the screen after each: click NAME, tap X Y (screen pixels), wait SECONDS.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        Console.Write(Host.Describe());
        string line;
        while (Host.quit == false && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 2 && words[0] == "click")
            {
                Host.Click(words[1]);
            }
            else if (words.Length == 3 && words[0] == "tap")
            {
                Host.Press(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
            }
            else if (words.Length == 2 && words[0] == "wait")
            {
                for (int frames = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / 0.02); frames > 0; frames--)
                {
                    Host.Frame(0.02f);
                }
            }
            else
            {
                Console.WriteLine("Unknown command: " + line);
                continue;
            }
            Console.WriteLine("> " + line);
            Console.Write(Host.Describe());
        }
    }
}
