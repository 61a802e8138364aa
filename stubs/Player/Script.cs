// Stands in for the person at the Unity player once the main interface is open: runs the lines of
// the user's script (--script FILE), one action a user moment, each echoed as "> line". A wait
// for what a line needs that runs out (30 s of game time) says "no PATH" and ends the run with
// exit 1 (a "wait SECONDS" waits the time given; a "wait PATH" runs out too, but for a player beside
// the first (--also), whose run ends with the first's, it waits with no limit); the run ends after
// the last line. The commands are listed in the README.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Game.GameStep;
using UnityEngine;
using World.AoI;

namespace Player
{
    internal class Script
    {
        /// <summary>How long a click, type, show or step waits for what it needs (not a wait, which waits its time).</summary>
        private const float PATIENCE = 30f;
        /// <summary>A user takes a moment between two actions.</summary>
        private const float MOMENT = 0.5f;

        private readonly string[] lines;
        private int next;
        private string[] current;
        private float started, resume;
        /// <summary>How far the current line is: a tap or a key is down one frame and up the next.</summary>
        private int phase;
        private Vector2 at;
        /// <summary>The object a press went down on, and how far the touch has moved from its centre since.</summary>
        private GameObject pressed;
        private Vector2 moved;
        /// <summary>The run's end: -1 while lines remain, else the exit code.</summary>
        public int exit = -1;

        /// <summary>A player beside the first (start.sh's --also): its "wait PATH" has no limit.</summary>
        private readonly bool beside;

        public Script(string file, bool beside) { lines = File.ReadAllLines(file); this.beside = beside; }

        /// <summary>One frame: carries on with the current line, or starts the next once the moment has passed.</summary>
        public void Frame()
        {
            if (exit >= 0 || Time.time < resume) return;
            if (current == null)
            {
                while (next < lines.Length && (lines[next].Trim().Length == 0 || lines[next].Trim()[0] == '#')) next++;
                if (next >= lines.Length) { exit = 0; return; }
                string line = lines[next++].Trim();
                Program.Say("> " + line);
                current = line.Split(new[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
                started = Time.time;
                phase = 0;
            }
            bool done;
            try { done = Do(current); }
            catch (FormatException e) { Program.Say(e.Message); exit = 1; return; }
            if (done) { current = null; resume = Time.time + MOMENT; }
            else if (!Unbounded() && Time.time - started > PATIENCE) { Program.Say("no " + (current.Length < 2 ? current[0] : current[0] == "tap" ? current[1] + " " + current[2] : current[1])); exit = 1; }
        }

        /// <summary>A wait that does not run out: "wait SECONDS", and a "wait PATH" of a player beside the first.</summary>
        private bool Unbounded()
        {
            float seconds;
            return current[0] == "wait" && (beside || float.TryParse(current[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds));
        }

        /// <summary>True when every line has been done (e.g. the last one quit the game).</summary>
        public bool AllDone()
        {
            if (exit >= 0) return exit == 0;
            if (current != null) return false;
            for (int i = next; i < lines.Length; i++)
                if (lines[i].Trim().Length > 0 && lines[i].Trim()[0] != '#') return false;
            return true;
        }

        /// <summary>Does one line; false while it still waits for what it needs.</summary>
        private bool Do(string[] a)
        {
            string arg = a.Length > 1 ? a[1] : null;
            switch (a[0])
            {
                case "click":
                case "press":
                case "release":
                case "drag":
                case "hover":
                    {
                        GameObject go = Shown(Need(arg));
                        if (go == null) return false;
                        if (a[0] == "click")
                        {
                            // The mouse pointer goes to the object's place on the screen (DX, DY pixels from it) first.
                            Camera ui = UICamera.mainCamera;
                            Vector2 d = a.Length > 2 ? Pair(a[2]) : Vector2.zero;
                            if (ui != null) Input.mousePosition = ui.WorldToScreenPoint(go.transform.position) + new Vector3(d.x, d.y, 0f);
                            UICamera.Notify(go, "OnClick", null);
                        }
                        else if (a[0] == "hover")
                        {
                            // As NGUI's UICamera does: the mouse comes over it, and after the tooltip delay it gets OnTooltip.
                            UICamera.Notify(go, "OnHover", true);
                            UICamera.Notify(go, "OnTooltip", true);
                        }
                        else if (a[0] == "drag")
                        {
                            Vector2 delta = Pair(a.Length > 2 ? a[2] : null);
                            UICamera.Notify(go, "OnDrag", delta);
                            // As NGUI's UICamera does: a touch dragged off the pressed object tells it OnDragOut.
                            if (go == pressed && Over(go, moved) && !Over(go, moved += delta)) UICamera.Notify(go, "OnDragOut", go);
                        }
                        else
                        {
                            UICamera.Notify(go, "OnPress", a[0] == "press");
                            pressed = a[0] == "press" ? go : null;
                            moved = Vector2.zero;
                        }
                        return true;
                    }
                case "tap":
                case "tapunit":
                    if (phase == 0)
                    {
                        Vector3? point = a[0] == "tap" ? Ground(Pair(Need(arg) + " " + (a.Length > 2 ? a[2] : ""))) : UnitPlace(Need(arg) + (a.Length > 2 ? " " + a[2] : ""));
                        Camera camera = Camera.main;
                        if (point == null || camera == null) return false;
                        Vector3 screen = camera.WorldToScreenPoint(point.Value);
                        if (screen.z <= 0f || screen.x < 0f || screen.y < 0f || screen.x > Screen.width || screen.y > Screen.height) return false;
                        at = new Vector2(screen.x, screen.y);
                        Input.Feed(0, at, TouchPhase.Began);
                        phase = 1;
                        return false;
                    }
                    Input.Feed(0, at, TouchPhase.Ended);
                    return true;
                case "key":
                    {
                        // A+B: the keys go down together, then up one a frame, the last first (Ctrl+0 is LeftControl+Alpha0).
                        string[] names = Need(arg).Split('+');
                        var keys = new KeyCode[names.Length];
                        for (int i = 0; i < names.Length; i++)
                            if (!Enum.TryParse(names[i], out keys[i])) throw new FormatException("no key " + names[i]);
                        if (phase == 0) foreach (KeyCode k in keys) Input.Feed(k, true);
                        else Input.Feed(keys[keys.Length - phase], false);
                        return phase++ == keys.Length;
                    }
                case "units":
                    Units();
                    return true;
                case "type":
                    {
                        GameObject go = Shown(Need(arg));
                        if (go == null) return false;
                        UIInput input = go.GetComponent<UIInput>();
                        if (input == null) throw new FormatException("no UIInput at " + arg);
                        input.isSelected = true;
                        input.value = a.Length > 2 ? a[2] : "";
                        return true;
                    }
                case "wait":
                    {
                        // wait PATH: until that object is shown (beside the first player, however long what brings it takes).
                        float seconds;
                        if (!float.TryParse(Need(arg), NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) return Shown(arg) != null;
                        return Time.time - started >= seconds;
                    }
                case "step":
                    {
                        GameStepManager steps = GameStepManager.Instance();
                        return steps != null && steps.GetCurrentStep().ToString() == Need(arg);
                    }
                case "show":
                    {
                        GameObject go = Shown(Need(arg));
                        if (go == null) return false;
                        Program.Say("show " + arg + ":");
                        Show(go.transform, "");
                        return true;
                    }
                default:
                    throw new FormatException("unknown command " + a[0]);
            }
        }

        private static string Need(string arg)
        {
            if (string.IsNullOrEmpty(arg)) throw new FormatException("a path is missing");
            return arg;
        }

        /// <summary>"X Y" as two numbers.</summary>
        private static Vector2 Pair(string args)
        {
            string[] xy = (args ?? "").Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (xy.Length != 2) throw new FormatException("two numbers needed: " + args);
            return new Vector2(Number(xy[0]), Number(xy[1]));
        }

        /// <summary>Whether a touch that far from the object's centre is still on its widget (one without a widget has no edge).</summary>
        private static bool Over(GameObject go, Vector2 offset)
        {
            UIWidget w = go.GetComponent<UIWidget>();
            return w == null || (Mathf.Abs(offset.x) <= w.width / 2f && Mathf.Abs(offset.y) <= w.height / 2f);
        }

        private static Vector3? Ground(Vector2 xz) { return new Vector3(xz.x, 0f, xz.y); }

        /// <summary>Where the unit of that name in view stands, if one is.</summary>
        private static Vector3? UnitPlace(string name)
        {
            foreach (AoIObject unit in AoIObjectManager.Instance().AoIObjects.Values)
                if (unit != null && NameOf(unit) == name) return unit.transform.position;
            return null;
        }

        private static string NameOf(AoIObject unit)
        {
            return unit is World.AoI.Player ? ((World.AoI.Player)unit).GetName() : unit is NPC ? ((NPC)unit).GetName() : unit.name;
        }

        /// <summary>The main player and the units in view: kind, name, template, hp/hp max, place.</summary>
        private static void Units()
        {
            var all = new List<AoIObject>();
            if (MainPlayer.isValid) all.Add(MainPlayer.Instance());
            foreach (AoIObject o in AoIObjectManager.Instance().AoIObjects.Values) if (o != null && !all.Contains(o)) all.Add(o);
            Program.Say("units: " + all.Count);
            foreach (AoIObject o in all)
            {
                Unit unit = o as Unit;
                Vector3 p = o.transform.position;
                Program.Say(string.Format(CultureInfo.InvariantCulture, "  {0} {1} \"{2}\" template {3} hp {4} at ({5:0.##}, {6:0.##})", o.GetType().Name, o.GetAoIID(), NameOf(o),
                    o is NPC ? ((NPC)o).GetTemplateID().ToString() : "-", unit == null ? "-" : unit.GetCurHP() + "/" + unit.GetMaxHP(), p.x, p.z));
            }
        }

        private static float Number(string arg)
        {
            float v;
            if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out v)) throw new FormatException("not a number: " + arg);
            return v;
        }

        /// <summary>The object at PATH (its first name a root or any object of that name), if shown.</summary>
        public static GameObject Shown(string path)
        {
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
            {
                if (go.name != first || !go.activeInHierarchy) continue;
                Transform t = slash < 0 ? go.transform : go.transform.Find(path.Substring(slash + 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        /// <summary>The text of each shown label under t, in order; a list item (a row) on one line.</summary>
        private static void Show(Transform t, string at)
        {
            if (!t.gameObject.activeInHierarchy) return;
            if (t.GetComponent<Engine.UI.UIListItem>() != null)
            {
                var row = new StringBuilder();
                foreach (UILabel label in t.GetComponentsInChildren<UILabel>())
                    if (label.gameObject.activeInHierarchy) row.Append(" \"").Append(label.text).Append('"');
                Program.Say("  " + at + t.name + " row:" + row);
                return;
            }
            UILabel own = t.GetComponent<UILabel>();
            if (own != null) Program.Say("  " + at + t.name + ": \"" + own.text + "\"");
            for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), at + t.name + "/");
        }
    }
}
