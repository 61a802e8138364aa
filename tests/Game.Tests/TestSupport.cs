using System;
using System.Collections;
using System.Reflection;
using System.Threading;
using PKit;
using UnityEngine;

namespace Game.Tests
{
    public static class TestSupport
    {
        private static readonly FieldInfo Channels = typeof(MessageCenter).GetField("_channels", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>Gives the test an empty handler table until disposed, then puts the game's back.</summary>
        public static IDisposable IsolatedMessages()
        {
            object saved = Channels.GetValue(MessageCenter.Instance());
            Channels.SetValue(MessageCenter.Instance(), Activator.CreateInstance(saved.GetType()));
            return new Restore(() => Channels.SetValue(MessageCenter.Instance(), saved));
        }

        /// <summary>Runs frames, giving other threads a moment between them, until the condition holds.</summary>
        public static bool FramesUntil(Func<bool> condition, int maxFrames = 1000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                Thread.Sleep(10);
                EngineLoop.Frame(0.02f);
            }
            return condition();
        }

        private sealed class Restore : IDisposable
        {
            private readonly Action _action;
            public Restore(Action action) { _action = action; }
            public void Dispose() { _action(); }
        }
    }
}
