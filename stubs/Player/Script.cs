// Stands in for the person at the Unity player once the main interface is open: runs the lines of
// the user's script (--script FILE), one action a user moment, each echoed as "> line". A wait
// that runs out (30 s of game time) says "no PATH" and ends the run with exit 1; the run ends
// after the last line. The commands are listed in the README.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Game.GameStep;
using UnityEngine;

namespace Player
{
    internal class Script
    {
        /// <summary>How long a click, type, show or step waits for what it needs.</summary>
        private const float PATIENCE = 30f;
        /// <summary>A user takes a moment between two actions.</summary>
        private const float MOMENT = 0.5f;

        private readonly string[] lines;
        private int next;
        private string[] current;
        private float started, resume;
        /// <summary>The run's end: -1 while lines remain, else the exit code.</summary>
        public int exit = -1;

        public Script(string file) { lines = File.ReadAllLines(file); }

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
            }
            bool done;
            try { done = Do(current); }
            catch (FormatException e) { Program.Say(e.Message); exit = 1; return; }
            if (done) { current = null; resume = Time.time + MOMENT; }
            else if (Time.time - started > PATIENCE) { Program.Say("no " + (current.Length > 1 ? current[1] : current[0])); exit = 1; }
        }

        /// <summary>Does one line; false while it still waits for what it needs.</summary>
        private bool Do(string[] a)
        {
            string arg = a.Length > 1 ? a[1] : null;
            switch (a[0])
            {
                case "click":
                    {
                        GameObject go = Shown(Need(arg));
                        if (go == null) return false;
                        go.SendMessage("OnClick");
                        return true;
                    }
                case "type":
                    {
                        GameObject go = Shown(Need(arg));
                        if (go == null) return false;
                        UIInput input = go.GetComponent<UIInput>();
                        if (input == null) throw new FormatException("no UIInput at " + arg);
                        input.value = a.Length > 2 ? a[2] : "";
                        return true;
                    }
                case "wait":
                    if (Time.time - started < Number(arg)) return false;
                    return true;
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
