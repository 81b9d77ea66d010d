using System;
using UnityEngine;

// The start: the home scene on the Unity stand-in, with a saved game at the path given (a file in
// the working folder otherwise), one command a line on standard input.
PlayerPrefs.path = args.Length > 0 ? args [0] : "AEHome.prefs";
HomeScene.Open ();
Console.WriteLine (HomeScene.Screen ());
string line;
while ((line = Console.ReadLine ()) != null) {
	Console.WriteLine ("$ " + line);
	HomeScene.Execute (line);
	Console.WriteLine (HomeScene.Screen ());
}
