// The Player's entry: boots the first scene, then runs one command per line of standard input.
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
        Engine.Out.Flush();
    }
}
