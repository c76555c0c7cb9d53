using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// The start: the engine's part. It lays out the scenes, loads the game (scene 1) and plays it from
// the commands typed on standard input, one a line, until the input ends.
Layout.Register();
SceneManager.LoadScene(1);
Host.Frame(0.02f);
Play.Show();
string line;
while ((line = Console.ReadLine()) != null)
{
    Play.Run(line);
}
