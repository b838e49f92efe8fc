// The host's part and no more: makes the assets, registers the two scenes, loads scene 0 and
// plays, taking the player's commands one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Stubs;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    public static void Boot()
    {
        // The order is fixed. The engine is reset, the assets that both scene builders read are
        // made, the builders are registered by index, then scene 0 is loaded and one frame is run.
        Engine.Reset();
        Assets.Make();
        Engine.RegisterScene(0, "MainMenu", MainMenuScene.Build);
        Engine.RegisterScene(1, "GamePlay", GamePlayScene.Build);
        Engine.LoadNow(0);
        Engine.Frame();
    }

    /// <summary>
    /// Parsing with the invariant culture reads "1.5" the same on every machine. Text that is not a
    /// number throws FormatException, which Run does not catch.
    /// </summary>
    static float Seconds(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// This returns the first active object with that name that has a T. Same-named objects without
    /// a T are skipped, and the result is null when there is none.
    /// </summary>
    static T Named<T>(string name) where T : Component =>
        Engine.AllActive().Where(g => g.name == name).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

    // A button shows while its object is active and its own image, if it has one, is enabled.
    static bool Visible(Button b) => b && b.enabled && (!(b.GetComponent<Graphic>() is Graphic g) || g.enabled);
    static Button VisibleButton(string name) => Named<Button>(name) is Button b && Visible(b) ? b : null;

    // As Unity's event system does, an exception thrown by a UI handler is printed and play goes on.
    static void Handle(Action handler)
    {
        try { handler(); } catch (Exception e) { Engine.Report(e); }
    }

    public static void Run(string line)
    {
        // The line is split into at most three words, so the third keeps its inner spaces. For
        // example, "type NameField Red Car" sets the text to "Red Car".
        string[] w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        switch (w[0])
        {
            case "click":
                Button b = VisibleButton(w[1]);
                // A frame still runs below whether the button was clicked, was missing, or was not
                // interactable.
                if (b == null) Console.WriteLine("no visible button " + w[1]);
                else if (!b.interactable) Console.WriteLine(w[1] + " is not interactable");
                else Handle(() => b.onClick.Invoke());
                Engine.Frame();
                break;
            case "hold":
                GameObject held = Engine.AllActive().FirstOrDefault(g => g.name == w[1]);
                if (held == null) { Console.WriteLine("no " + w[1]); break; }
                // One PointerEventData is shared by the down and up calls. The object is held for
                // the given seconds in between.
                var data = new PointerEventData(EventSystem.current);
                foreach (var h in held.GetComponents<IPointerDownHandler>()) Handle(() => h.OnPointerDown(data));
                Engine.Play(Seconds(w[2]));
                foreach (var h in held.GetComponents<IPointerUpHandler>()) Handle(() => h.OnPointerUp(data));
                Engine.Frame();
                break;
            case "key":
                // Keys are joined with a plus sign and must match KeyCode names, as in "key
                // LeftArrow+Space 2". Without a duration they stay down for a single frame.
                var keys = w[1].Split('+').Select(Enum.Parse<KeyCode>).ToList();
                keys.ForEach(Input.Press);
                if (w.Length > 2) Engine.Play(Seconds(w[2])); else Engine.Frame();
                keys.ForEach(Input.Release);
                Engine.Frame();
                break;
            case "slide":
                if (Named<ValueControl>(w[1]) is ValueControl s) s.value = Seconds(w[2]);
                else Console.WriteLine("no slider " + w[1]);
                Engine.Frame();
                break;
            case "type":
                Text field = Named<Text>(w[1]);
                // Unlike the other commands, type runs no frame. With no third word the text is
                // cleared.
                if (field) field.text = w.Length > 2 ? w[2] : "";
                else Console.WriteLine("no text field " + w[1]);
                break;
            case "wait":
                Engine.Play(Seconds(w[1]));
                break;
            case "show":
                Console.Write(Show());
                break;
            default:
                Console.WriteLine("unknown command " + w[0]);
                break;
        }
    }

    // Each visible text, button, image, slider and raw image, and the sounds playing.
    public static string Show()
    {
        var o = new StringBuilder();
        foreach (GameObject g in Engine.AllActive())
        {
            bool inButton = g.transform.parent && g.transform.parent.GetComponent<Button>();
            foreach (Component c in g.GetComponents<Component>())
            {
                if (c is Behaviour bh && !bh.enabled) continue;
                switch (c)
                {
                    case Button b when Visible(b):
                        o.AppendLine($"[{g.name}] {b.GetComponentInChildren<Text>()?.text}{(b.interactable ? "" : " (disabled)")}");
                        break;
                    case Text t when !inButton:
                        o.AppendLine($"{g.name}: {t.text}");
                        break;
                    case Image i when !g.GetComponent<Button>():
                        // An image line adds its sprite's name, the fill when it is below 1, and
                        // the colour when it is not white, so dimmed icons show their grey.
                        o.AppendLine($"image {g.name}{(i.sprite ? " " + i.sprite.name : "")}{(i.fillAmount < 1 ? $" fill {i.fillAmount:F2}" : "")}{(i.color != Color.white ? " " + i.color : "")}");
                        break;
                    case RawImage ri:
                        o.AppendLine($"raw image {g.name}{(ri.texture ? " " + ri.texture.name : "")}");
                        break;
                    case Slider sl:
                        o.AppendLine($"slider {g.name} {sl.value:F2}");
                        break;
                    case Scrollbar sc:
                        o.AppendLine($"scrollbar {g.name} {sc.value:F2}");
                        break;
                    case AudioSource a when a.isPlaying:
                        o.AppendLine($"sound {(a.clip ? a.clip.name : g.name)} volume {a.volume:F2}");
                        break;
                }
            }
        }
        return o.ToString();
    }
}
