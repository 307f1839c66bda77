// Turns a player's typed commands into what the engine would deliver: clicks, trigger entries and
// exits, collisions, the car's speed and passing time. One frame passes after each command.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
    /// <summary>
    /// One frame is 0.1 s; every line passes one frame after it runs, and "wait S" adds S / 0.1
    /// frames before that one.
    /// </summary>
    public const float frameTime = 0.1f;

    public static void Run(string line)
    {
        // Splitting at most once keeps everything after the first space as the argument, so "enter
        // Level 1" looks for "Level 1"; an empty line gives an empty command, which prints the
        // help.
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "click": Click(argument); break;
            case "enter": case "exit": case "hit": case "speed": Drive(words[0], argument); break;
            case "wait":
                // Rounding turns the quotient into a whole count, for example 90 / 0.1 into 900
                // steps, so with the closing frame "wait 90" passes 901 frames, 90.1 s.
                for (int i = 0; i < Math.Round(Number(argument) / frameTime); i++) Engine.Step(frameTime);
                break;
            case "show": Show(); break;
            default: Console.WriteLine("commands: click NAME, enter NAME, exit NAME, hit, speed V, wait S, show, quit"); break;
        }
        // This frame also follows unknown commands and refused moves, so a line that changes
        // nothing still passes 0.1 s.
        Engine.Step(frameTime);
    }

    /// <summary>
    /// Presses the button of that name if it is on screen: active in the hierarchy and interactable.
    /// </summary>
    public static void Click(string name)
    {
        Button button = Engine.ActiveObjects().Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null && b.name == name && b.interactable);
        if (button == null)
        {
            Console.WriteLine(name + " is not there");
        }
        else if (Scenes.clicks.TryGetValue(button, out Action click))
        {
            click();
        }
        else
        {
            // Buttons with no entry in Scenes.clicks, such as clones of the level prefab, go to
            // their own LevelView.
            button.GetComponent<LevelView>().OnLevelSelected();
        }
    }

    static void Drive(string command, string argument)
    {
        GameObject car = GameObject.Find("car" + UIManager.SharedInstance.CurrentSelectedLevel);
        // Enter and exit look the target up by name first and then by tag, so "enter green" finds
        // a marker by its tag; hit and speed act on the car itself.
        GameObject target = command == "enter" || command == "exit" ? GameObject.Find(argument) ?? GameObject.FindGameObjectWithTag(argument) : car;
        // The pause check comes first, so while Time.timeScale is 0 none of the four commands
        // reaches the car.
        if (Time.timeScale == 0)
        {
            Console.WriteLine("the game is paused: nothing moves");
        }
        else if (car == null || target == null)
        {
            Console.WriteLine((car == null ? "no car" : argument) + " is not there");
        }
        else if (command == "hit")
        {
            car.SendMessage("OnCollisionEnter", null);
        }
        else if (command == "speed")
        {
            car.GetComponent<Rigidbody>().velocity = new Vector3(Number(argument), 0, 0);
        }
        else
        {
            // The car's Collider is the message's argument, as a trigger receives the collider
            // that entered it.
            target.SendMessage(command == "enter" ? "OnTriggerEnter" : "OnTriggerExit", car.GetComponent<Collider>());
        }
    }

    static void Show()
    {
        foreach (GameObject shown in Engine.ActiveObjects())
        {
            string line = shown.name;
            // Prepends each parent's name, so a button under the controller canvas prints as
            // "ControllerCanvas/Pause".
            for (Transform parent = shown.transform.parent; parent != null; parent = parent.parent) line = parent.name + "/" + line;
            if (shown.GetComponent<Text>() is Text text) line += " \"" + text.text + "\"";
            if (shown.GetComponent<Slider>() is Slider slider) line += " " + slider.value + "/" + slider.maxValue;
            if (shown.GetComponent<Image>() is Image image) line += (image.sprite != null ? " " + image.sprite.name : "") + (image.color.a < 1 ? " (faded)" : "");
            if (shown.GetComponent<Renderer>() is Renderer renderer) line += " " + renderer.material.name;
            if (shown.GetComponent<Button>() is Button button && !button.interactable) line += " (not interactable)";
            Console.WriteLine(line);
        }
        if (File.Exists(PlayerPrefs.path)) Console.Write(File.ReadAllText(PlayerPrefs.path));
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same in every locale; text that is no number throws
    /// FormatException.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
}
