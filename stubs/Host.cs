// Stand-in for the Unity player: loads MainScene, runs its first frame, then reads typed commands from standard
// input, one a line, until it ends.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try { Command(line); }
            catch (Exception e) { Console.WriteLine(e); }
        }
    }

    public static void Start()
    {
        SceneManager.Load(0);
        Engine.Frame();
    }

    public static void Command(string line)
    {
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.ElementAtOrDefault(1);
        switch (words.FirstOrDefault())
        {
            case null:
                return;
            case "wait" when int.TryParse(arg ?? "1", out int frames):
                for (int i = 0; i < frames; i++) Engine.Frame();
                return;
            case "click":
                Find<Button>(arg)?.onClick.Invoke();
                return;
            case "down":
                Pointer<IPointerDownHandler>(arg, handler => handler.OnPointerDown(new PointerEventData()));
                return;
            case "up":
                Pointer<IPointerUpHandler>(arg, handler => handler.OnPointerUp(new PointerEventData()));
                return;
            case "leave":
                Pointer<IPointerExitHandler>(arg, handler => handler.OnPointerExit(new PointerEventData()));
                return;
            case "press" or "release" when Enum.TryParse(arg, out KeyCode key):
                if (words[0] == "press") Input.Press(key);
                else Input.Release(key);
                return;
            case "type":
                InputField field = Find<InputField>(arg);
                if (field != null) field.text = words.ElementAtOrDefault(2) ?? "";
                return;
            case "show":
                Show();
                return;
        }
        Console.WriteLine($"unknown command: {line.Trim()}");
    }

    // Sends a pointer event to each handler of that kind on the active object of that name.
    static void Pointer<T>(string name, Action<T> send)
    {
        foreach (T handler in Find<Transform>(name)?.gameObject.GetComponents<T>() ?? []) send(handler);
    }

    // The topmost (last drawn) active object of that name with a T.
    static T Find<T>(string name) where T : Component
    {
        T found = Engine.Scene().Where(t => t.go.name == name).Select(t => t.go.GetComponent<T>()).LastOrDefault(c => c != null);
        if (found == null) Console.WriteLine($"no active {typeof(T).Name} named {name}");
        return found;
    }

    static void Show()
    {
        foreach ((GameObject go, int depth) in Engine.Scene())
        {
            Vector3 p = go.transform.position;
            string value = go.GetComponent<Text>() is Text text ? $" text=\"{text.text}\""
                : go.GetComponent<Image>() is Image image ? FormattableString.Invariant($" fill={image.fillAmount:0.00}")
                : go.GetComponent<InputField>() is InputField field ? $" input=\"{field.text}\"" : "";
            Console.WriteLine(new string(' ', 2 * depth) + FormattableString.Invariant($"{go.name} ({p.x:0.00}, {p.y:0.00})") + value);
        }
    }
}
