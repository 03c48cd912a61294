// The start: loads the build's first scene, then reads typed commands from standard input, one a
// line, until the input ends or the app quits. Player prefs are saved then, as Unity saves on quit.
using System;
using UnityEngine;

Host.Start();
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    try
    {
        Host.Run(line);
    }
    catch (Exception e)
    {
        Console.WriteLine("error: " + e);
    }
}

PlayerPrefs.Save();
