/*
 * Drives the game from text commands: Main builds the scenes through Scenes.Start, then reads
 * standard input a line at a time and hands each line's words to Run until EngineHost reports
 * quitting or input ends. Run sends each command to EngineHost, to Monetization or to a method
 * called by reflection on a scene object. Click and move then run the engine for one Frame, so
 * their effects take hold before the next line is read. An exception from any command is printed
 * as an error line and the loop goes on.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.Monetization;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part for the game: builds scene 0, loads the menu, then reads commands from
/// standard input until quit or the end of input, printing what the game prints.
/// </summary>
public static class Program
{
    const float Frame = 0.02f;

    public static void Main()
    {
        Scenes.Start();
        string line;
        while (!EngineHost.Quitting && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                // An exception thrown inside a method called through MethodInfo.Invoke arrives
                // wrapped in TargetInvocationException, so the inner one is printed to show the
                // game's own error.
                Exception inner = e is TargetInvocationException ? e.InnerException : e;
                Console.WriteLine("error: " + inner.GetType().Name + ": " + inner.Message);
            }
        }
    }

    /// <summary>
    /// Invariant culture makes "0.5" read as one half on any locale; a word that is not a number
    /// throws FormatException, which Main prints.
    /// </summary>
    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    static GameObject Named(string name)
    {
        GameObject go = EngineHost.Find(name);
        if (go == null) throw new ArgumentException("no active object " + name);
        return go;
    }

    static void Run(string[] words)
    {
        // A command with too few words throws IndexOutOfRangeException at words[n], which Main
        // reports like any other error.
        switch (words[0])
        {
            case "click":
                Click(Named(words[1]), words[2], words.Length > 3 ? words[3] : null);
                EngineHost.Run(Frame, Frame);
                break;
            case "wait":
                EngineHost.Run(Number(words[1]), Frame);
                break;
            case "move":
                Named(words[1]).transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
                EngineHost.Run(Frame, Frame);
                break;
            case "key":
                EngineHost.Hold(words[1], Number(words[2]), Frame);
                break;
            case "focus":
                EngineHost.Focus(words[1] == "on");
                break;
            case "ad":
                Monetization.NextResult = (ShowResult)Enum.Parse(typeof(ShowResult), words[1], true);
                break;
            case "show":
                Show();
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Console.WriteLine("commands: click OBJECT METHOD [ARGUMENT], wait SECONDS, move OBJECT X Y Z, key NAME SECONDS, focus on|off, ad finished|skipped|failed, show, quit");
                break;
        }
    }

    /// <summary>A tapped button: the method on the object's scripts, with an int argument when it reads as one.</summary>
    static void Click(GameObject target, string method, string argument)
    {
        // With argument "3" the method gets the int 3, with "left" the string "left", and with no
        // argument value is null.
        object value = int.TryParse(argument, out int number) ? number : argument;
        // Only the first script that has a public instance method of that name is called;
        // same-named methods on later scripts are skipped.
        foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
            if (m == null) continue;
            // A method without parameters drops the argument; any other method gets exactly one
            // value, and reflection throws if it needs more parameters or another type.
            m.Invoke(script, m.GetParameters().Length == 0 ? null : new[] { value });
            return;
        }
        throw new ArgumentException(target.name + " has no method " + method);
    }

    /// <summary>What a player would see: the active objects with their texts, fills and buttons, what
    /// OnGUI drew, the banners, and where the buses and traffic are.</summary>
    static void Show()
    {
        foreach (GameObject go in EngineHost.Live())
        {
            string line = go.name;
            if (go.GetComponent<Text>() is Text text) line += " \"" + text.text + "\"";
            // An image whose fill is 1 or more prints no fill, so only partial fills such as "fill
            // 0.4" appear.
            if (go.GetComponent<Image>() is Image image && image.fillAmount < 1) line += " fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture);
            if (go.GetComponent<Button>() is Button button && !button.interactable) line += " (not interactable)";
            if (go.CompareTag("Bus") || go.CompareTag("AI")) line += " at " + go.transform.position;
            Console.WriteLine(line);
        }
        foreach (string drawn in EngineHost.Drawn) Console.WriteLine("GUI " + drawn);
        foreach (GoogleMobileAds.Api.BannerView banner in GoogleMobileAds.Api.BannerView.Shown) Console.WriteLine("banner " + banner);
        Console.WriteLine("time scale " + Time.timeScale);
    }
}
