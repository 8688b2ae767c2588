using System;
using UnityEngine;

// The engine's part: builds what each scene holds, loads level 0 and runs frames.
public static class Program
{
    public static void Main(string[] args)
    {
        Console.WriteLine("starting");
    }
}
