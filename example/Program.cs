// The start: does the engine's part of loading the game, then passes a player's commands in, one
// a line, and prints what the player sees after each.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    public static void Main()
    {
        System.Console.WriteLine(Start());
        string line;
        while ((line = System.Console.ReadLine()) != null)
        {
            System.Console.WriteLine(Command(line.Trim()));
        }
        PlayerPrefs.Save();
    }

    public static string Start()
    {
        Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene("menu");
        Step();
        return Screen();
    }

    // click NAME, skip NAME (click, and close any ad it shows before its end), wait SECONDS or
    // enter NAME.
    public static string Command(string line)
    {
        string[] words = line.Split(' ', 2);
        string name = words.Length > 1 ? words[1] : "";
        GameObject obj = GameObject.Find(name);
        switch (words[0])
        {
            case "click":
            case "skip":
                Button button = obj ? obj.GetComponent<Button>() : null;
                if (!button || !Visible(obj.transform))
                {
                    return "no button " + name + " in sight";
                }
                UnityEngine.Advertisements.Advertisement.skip = words[0] == "skip";
                button.onClick.Invoke();
                UnityEngine.Advertisements.Advertisement.skip = false;
                Step();
                break;
            case "wait":
                Engine.Run(float.Parse(name, CultureInfo.InvariantCulture));
                break;
            case "enter":
                StartScript race = Object.FindObjectOfType<StartScript>();
                if (!obj || !race)
                {
                    return "no " + name + " to drive into";
                }
                obj.SendMessage("OnTriggerEnter", race.car.GetComponent<Collider>());
                Step();
                break;
            default:
                return "commands: click NAME, skip NAME, wait SECONDS, enter NAME";
        }
        return Screen();
    }

    // A scene load ends the frame it is asked in; the new scene starts in the next.
    static void Step()
    {
        Engine.Frame();
        Engine.Frame();
    }

    static bool Visible(Transform transform)
    {
        Canvas canvas = transform.GetComponent<Canvas>();
        return canvas ? canvas.enabled : !transform.parent || Visible(transform.parent);
    }

    public static string Screen()
    {
        List<string> lines = new List<string>();
        foreach (Canvas canvas in Object.FindObjectsOfType<Canvas>())
        {
            if (canvas.enabled)
            {
                List<string> items = new List<string>();
                Show(canvas.transform, items);
                lines.Add(string.Join("  ", items));
            }
        }
        return string.Join("\n", lines);
    }

    static void Show(Transform transform, List<string> items)
    {
        GameObject obj = transform.gameObject;
        Text text = obj.GetComponent<Text>();
        Image image = obj.GetComponent<Image>();
        if (!obj.activeSelf)
        {
            return;
        }
        if (obj.GetComponent<Canvas>())
        {
            items.Add(obj.name + ":");
        }
        if (text)
        {
            items.Add(obj.name + " \"" + text.text.Replace("\n", " / ") + "\"");
        }
        if (image)
        {
            items.Add(obj.name + " " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
        }
        if (obj.GetComponent<Button>())
        {
            items.Add("[" + obj.name + "]");
        }
        foreach (Transform child in transform)
        {
            Show(child, items);
        }
    }
}
