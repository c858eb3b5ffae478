/*
 * Runs the engine from text commands and reports what a player would see. The constructor sends
 * engine output into a buffer, installs a loader that builds scenes with Scenes.Build and keeps
 * the camera it returns, then calls Engine.Load with Title. Each Run call carries out one command
 * by stepping frames. It then adds a new snapshot of visible UI, the camera's target and the
 * cursor state if the snapshot has changed, and returns and empties the buffer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
    StringWriter output = new StringWriter();
    Transform view;
    public string screen = "";

    public Host()
    {
        Engine.Out = output;
        Engine.quit = false;
        Engine.loader = sceneName => view = Scenes.Build(sceneName);
        LayerMask.names[8] = "FallThrough";
        Engine.Load("Title");
    }

    public string Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Lines with fewer than two words, such as the empty startup line, and lines starting with
        // # run no command but still refresh the snapshot.
        if (words.Length > 1 && !words[0].StartsWith("#") && !Engine.quit)
        {
            switch (words[0])
            {
                case "press":
                    Input.down.Add(words[1]);
                    Input.held.Add(words[1]);
                    Engine.Frame();
                    Input.up.Add(words[1]);
                    Engine.Frame();
                    break;
                case "axis":
                    // Words between the command and the last one form the axis name: 'axis Mouse X
                    // 0.5' sets axes["Mouse X"] to 0.5.
                    Input.axes[string.Join(" ", words[1..^1])] = float.Parse(words[^1], CultureInfo.InvariantCulture);
                    Engine.Frame();
                    break;
                case "click":
                    var targets = Engine.All().Where(o => o.name == words[1] && Visible(o));
                    // An optional 1-based index chooses among visible objects of that name; an
                    // index past the end passes null to Engine.Frame.
                    Engine.Frame(targets.ElementAtOrDefault(words.Length > 2 ? int.Parse(words[2]) - 1 : 0));
                    break;
                case "wait":
                    // Seconds become frames by dividing by Time.deltaTime and rounding: at 0.02,
                    // 'wait 1.5' runs 75 frames, or fewer if the engine quits.
                    for (int i = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / Time.deltaTime); i > 0 && !Engine.quit; i--)
                    {
                        Engine.Frame();
                    }
                    break;
            }
        }
        if (!Engine.quit && Screen() != screen)
        {
            screen = Screen();
            output.WriteLine(screen);
        }
        var printed = output.ToString();
        output.GetStringBuilder().Clear();
        return printed;
    }

    string Screen()
    {
        var lines = new List<string>();
        // Each visible object adds at most one line, by priority: toggle with its label, non-empty
        // text, image sprite name, then a bare button.
        foreach (var shown in Engine.All().Where(Visible))
        {
            var text = shown.GetComponent<Text>()?.text ?? shown.GetComponent<TextMesh>()?.text;
            var toggle = shown.GetComponent<Toggle>();
            var image = shown.GetComponent<Image>();
            if (toggle != null)
            {
                lines.Add(shown.name + ": [" + (toggle.isOn ? "x" : " ") + "] " + text);
            }
            else if (!string.IsNullOrEmpty(text))
            {
                lines.Add(shown.name + ": " + text);
            }
            else if (image != null)
            {
                lines.Add(shown.name + ": " + image.sprite.name);
            }
            else if (shown.GetComponent<Button>() != null)
            {
                lines.Add(shown.name + ": [button]");
            }
        }
        RaycastHit hit = new RaycastHit();
        var seen = view != null && Physics.Raycast(new Ray(view.position, view.forward), out hit, 1000, -1);
        lines.Add("view: " + (seen ? hit.collider.gameObject.name : "nothing"));
        lines.Add("cursor: " + (Cursor.lockState == CursorLockMode.Locked ? "locked" : "free"));
        return string.Join(Environment.NewLine, lines);
    }

    static bool Visible(GameObject gameObject)
    {
        for (var transform = gameObject.transform; transform != null; transform = transform.parent)
        {
            // Without a CanvasGroup the comparison is with null and is false, so only an ancestor
            // with alpha 0 or below hides the object.
            if (transform.GetComponent<CanvasGroup>()?.alpha <= 0)
            {
                return false;
            }
        }
        return gameObject.activeInHierarchy;
    }
}
