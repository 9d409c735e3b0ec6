using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the host on menu_scene, as its start command does, and gives its commands and output.
/// </summary>
public abstract class GameTest
{
    StringWriter output = new StringWriter();
    int read;

    protected GameTest()
    {
        Console.SetOut(output);
        Host.Start();
    }

    /// <summary>
    /// Runs the commands; gives what was printed since the last call.
    /// </summary>
    protected string Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Command(command);
        }
        string printed = output.ToString().Substring(read);
        read += printed.Length;
        return printed;
    }

    /// <summary>
    /// Loads the scene, and leaves out what was printed so far.
    /// </summary>
    protected void Go(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
        Do();
    }

    protected static string Scene
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    protected static string TextOf(string name)
    {
        return SceneManager.GetActiveScene().GetRootGameObjects().Single(o => o.name == name).GetComponent<Text>().text;
    }
}
