// Stands in for the person at the Unity player: it reads the screen (the game step, the panels that
// open) onto the console and works the interface as a user would: types the account into the
// login dialog and clicks login, picks a class on the create screen (the first, or the one --class N
// names), names the role
// (when a name is given; else the game's random name stays) and clicks enter.
using System.Collections.Generic;
using Engine.UI;
using Game.GameStep;
using Game.UI;
using UnityEngine;
using World;
using World.AoI;

namespace Player
{
    internal class User
    {
        public GameStep step = GameStep.GAMESTEP_NONE;
        /// <summary>In the play step with its map loaded.</summary>
        public bool inWorld;
        private readonly string account, role;
        /// <summary>The class picked on the create screen: its place there, from 1.</summary>
        private readonly int pick;
        private readonly HashSet<Panel> panels = new HashSet<Panel>();
        private bool loggedIn, picked, created, splashSeen;
        /// <summary>A user takes a moment between two clicks: a second of game time.</summary>
        private float nextAction;

        public User(string account, string role, int pick) { this.account = account; this.role = role; this.pick = pick; }

        public void Watch()
        {
            GameStepManager steps = GameStepManager.Instance();
            if (steps != null && steps.GetCurrentStep() != step)
            {
                step = steps.GetCurrentStep();
                Program.Say("step " + step);
            }
            MapManager maps = WorldSingleton<MapManager>.Instance();
            if (!inWorld && step == GameStep.GAMESTEP_PLAY && maps.GetCurrentMap() != 0 && !maps.IsLoading())
            {
                inWorld = true;
                Vector3 at = MainPlayer.isValid ? MainPlayer.Instance().transform.position : Vector3.zero;
                Program.Say("in the world: map " + maps.GetCurrentMap() + ", the main player at (" + at.x + ", " + at.z + ")");
            }
            if (!splashSeen && GameObject.Find("Splash") == null) { splashSeen = true; Program.Say("splash closed"); }
            foreach (Panel panel in Object.FindObjectsOfType<Panel>())
                if (panels.Add(panel)) Program.Say("panel opened: " + panel.name);
            panels.RemoveWhere(p => p == null);

            if (Time.time < nextAction) return;
            nextAction = Time.time + 1f;
            if (!loggedIn)
            {
                LoginDialog login = Shown<LoginDialog>();
                if (login == null) return;
                UIInput input = Child<UIInput>(login, "Account/AccountInput");
                if (input == null || Data.ServerListData.Instance().IsEmpty()) return;
                loggedIn = true;
                Program.Say("login: typing account \"" + account + "\" and clicking " + "LoginButton");
                input.value = account;
                Click(login, "LoginButton");
                return;
            }
            if (!picked)
            {
                CreateRoleListDialog list = Shown<CreateRoleListDialog>();
                if (list == null) return;
                picked = true;
                Program.Say("role create: clicking class " + pick);
                Click(list, "Role" + pick + "/normalRole");
                return;
            }
            if (!created)
            {
                CreateRoleEnterDialog enter = Shown<CreateRoleEnterDialog>();
                UIInput name = enter == null ? null : Child<UIInput>(enter, "Name");
                if (name == null || !name.gameObject.activeInHierarchy) return;
                created = true;
                if (!string.IsNullOrEmpty(role)) name.value = role;
                Program.Say("role create: name \"" + name.value + "\", clicking EnterGameButton");
                Click(enter, "EnterGameButton");
            }
        }

        private static T Shown<T>() where T : Dialog
        {
            foreach (T d in Object.FindObjectsOfType<T>()) if (d.gameObject.activeInHierarchy) return d;
            return null;
        }

        private static T Child<T>(Component root, string path) where T : Component
        {
            Transform t = root.transform.Find(path);
            return t == null ? null : t.GetComponent<T>();
        }

        private static void Click(Component root, string path)
        {
            Transform t = root.transform.Find(path);
            if (t == null) Program.Say("no " + path + " on " + root.name);
            else t.gameObject.SendMessage("OnClick");
        }
    }
}
