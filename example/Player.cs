// A player's input and eyes: frames, a finger on the screen, button presses and what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    public const float FrameTime = 1 / 30f;
    static Vector2 finger;

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Host.Frame(FrameTime);
    }

    /// <summary>A finger goes down on the world point (x, y) for one frame, then stays there.</summary>
    public static void Touch(float x, float y) => Finger(new Vector2(x, y), TouchPhase.Began);

    public static void Move(float x, float y) => Finger(new Vector2(x, y), TouchPhase.Moved);

    public static void Release()
    {
        Host.SetTouch(finger, TouchPhase.Ended);
        Host.Frame(FrameTime);
        Host.ClearTouches();
    }

    static void Finger(Vector2 position, TouchPhase phase)
    {
        finger = position;
        Host.SetTouch(finger, phase);
        Host.Frame(FrameTime);
        Host.SetTouch(finger, TouchPhase.Stationary);
    }

    /// <summary>Presses the button on the active object NAME as the event system would, then runs a frame; false when it is off or missing.</summary>
    public static bool Click(string name)
    {
        Button button = Host.SceneObjects().FirstOrDefault(go => go.name == name && go.GetComponent<Button>() != null)?.GetComponent<Button>();
        bool pressed = button != null && !Off(button);
        Host.Frame(FrameTime, pressed ? button.onClick.Invoke : null);
        return pressed;
    }

    static bool Off(Button button)
    {
        for (Transform t = button.transform; t != null; t = t.parent)
        {
            if (t.GetComponent<CanvasGroup>() is CanvasGroup group && (!group.blocksRaycasts || !group.interactable)) return true;
        }
        return !button.interactable;
    }

    public static string Show()
    {
        List<string> lines = new List<string> { "scene: " + Host.sceneName };
        foreach (GameObject go in Host.SceneObjects())
        {
            string text = go.GetComponent<Text>()?.text ?? go.GetComponent<TextMeshProUGUI>()?.text;
            if (text != null) lines.Add(go.name + ": " + text.Replace("\n", " "));
            if (go.GetComponent<Image>() is Image image)
                lines.Add($"{go.name} [image] {image.sprite?.name ?? "-"} #{ColorUtility.ToHtmlStringRGB(image.color)} fill {image.fillAmount:F2}");
            if (go.GetComponent<Button>() is Button button) lines.Add(go.name + " [button]" + (Off(button) ? " off" : ""));
            if (go.GetComponent<SpriteRenderer>() is SpriteRenderer sprite && sprite.enabled)
                lines.Add($"{go.name} [sprite] ({go.transform.position.x:F2}, {go.transform.position.y:F2}) #{ColorUtility.ToHtmlStringRGB(sprite.color)} {sprite.sprite?.name ?? "-"}");
        }
        return string.Join(Environment.NewLine, lines);
    }

    /// <summary>One command of standard input; false when it is not one, or its numbers or name are missing.</summary>
    public static bool Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "frames" when words.Length > 1 && int.TryParse(words[1], out int count): Frames(count); break;
            case "touch" when Point(words, out Vector2 point): Touch(point.x, point.y); break;
            case "move" when Point(words, out Vector2 point): Move(point.x, point.y); break;
            case "release": Release(); break;
            case "click" when words.Length > 1: if (!Click(words[1])) Console.Error.WriteLine(words[1] + ": no button to press"); break;
            case "offline": Application.internetReachability = NetworkReachability.NotReachable; break;
            case "online": Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; break;
            case "show": Console.WriteLine(Show()); break;
            case null: break;
            default: return false;
        }
        return true;
    }

    // The world point of "touch X Y" or "move X Y"; false when a number is missing or is not one.
    static bool Point(string[] words, out Vector2 point)
    {
        float x = 0, y = 0;
        bool isPoint = words.Length > 2 && float.TryParse(words[1], out x) && float.TryParse(words[2], out y);
        point = new Vector2(x, y);
        return isPoint;
    }
}
