/*
 * Drives the game from a console. Main hooks printing onto Device's panel events and starts the
 * world through Device. It then turns each typed line into one Device call until the game asks to
 * quit or input ends.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Starts the game as Unity would from its first scene and takes typed lines as the device's input:
/// tap PATH [N] | drag X Y | back | wait SECONDS | screen | quit
/// </summary>
class Program
{
    static void Main()
    {
        // The handlers are set before Device.Start, so panels that open in its first frame are
        // printed too.
        Device.PanelOpened = panel => Print("panel opened: ", panel);
        Device.PanelClosed = name => Console.WriteLine("panel closed: " + name);
        Device.Start();

        Console.WriteLine("Input: tap PATH [N] | drag X Y | back | wait SECONDS | screen | quit");
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            switch (words[0])
            {
                case "tap":
                    // The cast truncates a fractional N, so "tap Ok 2.7" taps the second match.
                    if (!Device.Tap(words.Length > 1 ? words[1] : "", words.Length > 2 ? (int)Number(words, 2) : 1)) Console.WriteLine("nothing to tap there");
                    break;
                case "drag":
                    if (!Device.Drag(Number(words, 1), Number(words, 2))) Console.WriteLine("no shot area on screen");
                    break;
                case "back": Device.Back(); break;
                // Device.Seconds rounds to frames at 60 per second, so "wait 0.5" runs 30 frames.
                case "wait": Device.Seconds(Number(words, 1)); break;
                case "screen":
                    foreach (UIBase panel in Device.OpenPanels) Print("on screen: ", panel);
                    break;
                // This returns straight out of Main, so "game quit" is not printed for this input.
                case "quit": return;
                default: Console.WriteLine("unknown input: " + words[0]); break;
            }
        }
        if (Engine.QuitRequested) Console.WriteLine("game quit");
    }

    static float Number(string[] words, int index)
    {
        // A missing word counts as 0; a word that is not a number makes float.Parse throw.
        return words.Length > index ? float.Parse(words[index], CultureInfo.InvariantCulture) : 0f;
    }

    static void Print(string state, UIBase panel)
    {
        Console.WriteLine(state + panel.name.Replace("(Clone)", ""));
        foreach (string line in Device.Screen(panel)) Console.WriteLine("  " + line);
    }
}
