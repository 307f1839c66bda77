// Starts the game as the engine would: registers the scenes, loads UI_Scene and plays typed
// commands, one a line, until the input ends or says quit.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

Scenes.Register();
SceneManager.LoadScene("UI_Scene");
Engine.Step(Commands.frameTime);
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    Commands.Run(line);
}
