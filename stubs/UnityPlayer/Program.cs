// The host's part (stand-in for the Unity player): loads the first scene (menu), runs frames in
// real time, and takes typed lines from standard input:
//   click PATH      a tap on the object at PATH (e.g. Menu/but_play, Game/Board/Cell_6_4)
//   key NAME        one frame with that key pressed (e.g. key escape)
//   wait SECONDS    runs frames for that time
//   show            prints what is on screen as text
// Lines starting with # and blank lines are ignored. It stops at the end of input or when the
// game calls Application.Quit.
using System;
using System.Globalization;
using UnityEngine;

internal static class Program
{
    private static int Main()
    {
        UnityHost.RealTime = true;
        try
        {
            UnityHost.LoadScene("menu");
        }
        catch (Exception e)
        {
            Console.WriteLine("Could not load the first scene: " + e.Message);
            return 1;
        }
        for (int i = 0; i < 3 && !UnityHost.Quit; i++) UnityHost.Frame();

        string line;
        while (!UnityHost.Quit && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            string[] parts = line.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
            string arg = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts[0].ToLowerInvariant())
            {
                case "click":
                    if (!UnityHost.Click(arg)) Console.WriteLine("(no tap: '" + arg + "' is missing, inactive or takes no taps)");
                    break;
                case "key":
                    if (Enum.TryParse(arg, true, out KeyCode key) && !char.IsDigit(arg[0])) UnityHost.Key(key);
                    else Usage();
                    break;
                case "wait":
                    if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && seconds >= 0) UnityHost.Wait(seconds);
                    else Usage();
                    break;
                case "show":
                    Console.Write(UnityHost.Show());
                    break;
                default:
                    Usage();
                    break;
            }
        }
        if (UnityHost.Quit) Console.WriteLine("The application quit.");
        return 0;
    }

    private static void Usage()
    {
        Console.WriteLine("Commands: click PATH | key NAME (e.g. escape) | wait SECONDS | show");
    }
}
