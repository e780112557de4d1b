// Starts the game's start scene on the stand-in engine and clicks the buttons named on input.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;

static class Program
{
    static void Main()
    {
        Host.Reset();
        StartScene.Register();
        Host.Start(0);
        Host.Step();
        Console.WriteLine("Buttons: " + string.Join(", ", StartScene.Buttons));
        Show();
        string line;
        // Runs until the game asks to quit or input ends; each line is either the word Cancel or
        // the name of a button to click.
        while (!Host.Quit && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "Cancel")
            {
                // Cancel is an axis, not a button: it is held at 1 for a single step and then
                // released.
                Host.Axis("Cancel", 1);
                Host.Step();
                Host.Axis("Cancel", 0);
            }
            else if (!Host.Click(line)) Console.WriteLine("No button " + line + " on screen.");
            // Up to 200 steps let the click's effects play out, stopping early once the game
            // quits.
            for (int i = 0; i < 200 && !Host.Quit; i++) Host.Step();
            Show();
        }
        string save = Path.Combine(Application.persistentDataPath, "naviSave.dat");
        if (File.Exists(save)) Console.WriteLine("Save file: " + File.ReadAllText(save));
    }

    static void Show()
    {
        var post = UnityEngine.Object.FindObjectOfType<PostProcessingBehaviour>();
        // The post-processing part is left out when no PostProcessingBehaviour is found.
        Console.WriteLine("Scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name
            + "; panels on: " + string.Join(", ", StartScene.Panels.Where(p => GameObject.Find(p)))
            + (post ? "; post-processing " + (post.enabled ? "on" : "off") : ""));
    }
}
