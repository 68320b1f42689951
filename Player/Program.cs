// The Player's entry: boots the first scene, runs one command per line of standard input, then quits as the app does.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Host.Boot();
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
            if (!Host.Execute(line)) break;
        Engine.End();
        Engine.Out.Flush();
    }
}
