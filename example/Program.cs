using System;
using System.Globalization;
using UnityEngine;

// Starts the game, then reads typed lines: "click NAME" clicks an object and runs a frame, "wait SECONDS" runs frames.
Game.start();
Console.Write(Engine.screen());
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ', 2);
    if (words[0] == "click" && words.Length == 2)
    {
        if (!Engine.click(words[1]))
        {
            Console.WriteLine("(nothing to click: " + words[1] + ")");
        }
        Engine.frame();
    }
    else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
    {
        Engine.wait(seconds);
    }
    else
    {
        Console.WriteLine("(commands: click NAME, wait SECONDS)");
    }
    Console.Write(Engine.screen());
}
