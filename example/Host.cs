// The host: plays Unity's part and no more. It makes scene 0 (the canvas, carrying UIManager), runs frames, and takes
// one command a line from standard input, running a few frames after each, until the end of input or Application.Quit.
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    public static GameObject canvas;

    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        StartScene();
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line);
            Execute(line);
        }
    }

    /// <summary>Scene 0: one object carrying UIManager, which loads the configs and the save and shows the login screen.</summary>
    public static void StartScene()
    {
        canvas = new GameObject("Canvas");
        canvas.AddComponent<UIManager>();
        Engine.Run(0.2f);
    }

    public static void Execute(string line)
    {
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            Run(words[0], words.Length > 1 ? words[1] : null, words.Length > 2 ? words[2] : null);
        }
        catch (Exception e)
        {
            Console.WriteLine("Error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
        }
        Engine.Run(0.2f);
    }

    static void Run(string command, string path, string rest)
    {
        switch (command)
        {
            case "show": Show(canvas.transform, ""); break;
            case "click":
            case "toggle": Click(Find(path)); break;
            case "type": Find(path).GetComponent<InputField>().text = rest ?? ""; break;
            case "slide": Find(path).GetComponent<Slider>().value = float.Parse(rest); break;
            case "drag": Drag(Find(path), rest == "none" ? null : Find(rest)); break;
            case "send": Send(Find(path), rest); break;
            case "key": Input.SetKeyUp(Enum.Parse<KeyCode>(path)); break;
            case "wait": Engine.Run(float.Parse(path)); break;
            case "open": UnityEngine.Object.Instantiate(Resources.Load("Prefabs/" + path), canvas.transform); break;
            default: Console.WriteLine("Commands: show, click PATH, toggle PATH, type PATH TEXT, slide PATH VALUE, drag PATH TARGET, send PATH METHOD [ARG], key NAME, wait SECONDS, open PREFAB"); break;
        }
    }

    /// <summary>
    /// A path from the canvas (or from a root object, such as SdkCallBack); a segment may leave out "(Clone)"; the newest
    /// match wins. The screen must be live; below it,
    /// a child that the script has not looked up yet is made, as the prefab would have held it.
    /// </summary>
    public static GameObject Find(string path)
    {
        Transform t = canvas.transform;
        foreach (string segment in path.Split('/'))
        {
            Transform next = null;
            foreach (Transform child in t) if (child.gameObject && (child.name == segment || child.name == segment + "(Clone)")) next = child;
            if (next == null && t == canvas.transform) next = Engine.Roots.LastOrDefault(root => root.name == segment)?.transform;
            if (next == null && t == canvas.transform) throw new ArgumentException("no screen " + segment);
            t = next ?? t.Find(segment);
        }
        return t.gameObject;
    }

    /// <summary>A pointer click to every pointer-click handler on the object, as the event system delivers it.</summary>
    public static void Click(GameObject go)
    {
        var data = new PointerEventData(EventSystem.current) { pointerEnter = go, position = go.transform.position };
        foreach (var handler in go.GetComponents<IPointerClickHandler>()) handler.OnPointerClick(data);
    }

    public static void Drag(GameObject go, GameObject target)
    {
        var data = new PointerEventData(EventSystem.current) { pointerEnter = target, position = (target ?? go).transform.position };
        foreach (var handler in go.GetComponents<IBeginDragHandler>()) handler.OnBeginDrag(data);
        foreach (var handler in go.GetComponents<IDragHandler>()) handler.OnDrag(data);
        foreach (var handler in go.GetComponents<IEndDragHandler>()) handler.OnEndDrag(data);
    }

    /// <summary>METHOD on the nearest script at or above the object that has it, with ARG converted, or with the object.</summary>
    static void Send(GameObject go, string rest)
    {
        string[] words = (rest ?? "").Split(' ', 2);
        for (Transform t = go.transform; t != null; t = t.parent)
            foreach (var script in t.GetComponents<MonoBehaviour>())
            {
                var method = script.GetType().GetMethod(words[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method == null) continue;
                var parameters = method.GetParameters();
                object[] args = parameters.Length == 0 ? null
                    : new[] { parameters[0].ParameterType == typeof(GameObject) ? go : Convert.ChangeType(words[1], parameters[0].ParameterType) };
                method.Invoke(script, args);
                return;
            }
        throw new ArgumentException("no script with " + words[0] + " at or above " + go.name);
    }

    static void Show(Transform t, string indent)
    {
        foreach (Transform child in t)
        {
            if (!child.gameObject || !child.gameObject.activeSelf) continue;
            var line = new StringBuilder(indent + child.name);
            var text = child.GetComponents<Text>().FirstOrDefault();
            if (text != null) line.Append(" \"" + text.text + "\"");
            var input = child.GetComponents<InputField>().FirstOrDefault();
            if (input != null) line.Append(" [" + input.text + "]");
            var toggle = child.GetComponents<Toggle>().FirstOrDefault();
            if (toggle != null) line.Append(toggle.isOn ? " (on)" : " (off)");
            var slider = child.GetComponents<Slider>().FirstOrDefault();
            if (slider != null) line.Append(" =" + slider.value);
            var image = child.GetComponents<Image>().FirstOrDefault();
            if (image != null && image.sprite != null) line.Append(" <" + image.sprite.name + ">");
            var label = child.GetComponents<UILabel>().FirstOrDefault();
            if (label != null) line.Append(" \"" + label.text.Replace("\n", " ") + "\"");
            var uiSlider = child.GetComponents<UISlider>().FirstOrDefault();
            if (uiSlider != null) line.Append(" =" + uiSlider.sliderValue);
            var sprite = child.GetComponents<UISprite>().FirstOrDefault();
            if (sprite != null && sprite.spriteName != null) line.Append(" <" + sprite.spriteName + ">");
            if (sprite != null && sprite.fillAmount < 1) line.Append(" " + sprite.fillAmount * 100 + "%");
            Console.WriteLine(line);
            Show(child, indent + "  ");
        }
    }
}
