/*
 * Checks two timeline components against the engine loop: a director playing its actions over
 * simulated frames, and a camera shake settling back to rest. Each test resets EngineLoop, builds
 * its objects by hand, and steps time with Frame or RunUntil.
 */
using System.Collections.Generic;
using Ark;
using Ark.CutScene;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public class ArkTests
    {
        [Fact]
        public void DirectorPlaysItsActionsOverFrames()
        {
            EngineLoop.Reset();
            var target = new GameObject("target");
            var cut = new GameObject("cut");
            var group = new GameObject("group");
            group.transform.parent = cut.transform;
            // The group lasts 0.5s and its hide action 0.3s, so the target goes inactive about
            // 0.8s in.
            group.AddComponent<ActionGroup>().time = 0.5f;
            var hide = group.AddComponent<ActiveAction>();
            hide.target = target;
            hide.activeMode = 0;
            hide.time = 0.3f;
            var say = new GameObject("say");
            say.transform.parent = cut.transform;
            var ev = say.AddComponent<EventAction>();
            ev.message = "ping";
            ev.cycleTime = 0.25f;
            var director = cut.AddComponent<Director>();
            director.playOnStart = true;
            var events = new List<float>();
            director.SetEventListener(msg => { Assert.Equal("ping", msg); events.Add(Time.time); });

            EngineLoop.Frame(0.125f);
            Assert.True(director.IsPlaying());
            Assert.True(target.activeSelf);
            EngineLoop.RunUntil(() => !target.activeSelf, 20, 0.125f);
            float start = events[0];
            // The upper bound leaves room for one 0.125s frame past 0.8s.
            Assert.InRange(Time.time - start, 0.8f, 0.93f);
            // The cyclic event fires once per crossed cycle of 0.25s.
            Assert.Equal(4, events.Count);
        }

        [Fact]
        public void CameraShakeDiesDownToRest()
        {
            EngineLoop.Reset();
            var rig = new GameObject("rig");
            var cam = new GameObject("Main Camera");
            cam.tag = "MainCamera";
            cam.transform.parent = rig.transform;
            cam.AddComponent<Camera>();
            new GameObject("cameras").AddComponent<CameraManager>();
            var shaker = new GameObject("shaker").AddComponent<CameraShaker>();
            shaker.shakeData = new CameraShakeParam(2f, 1f, 0.1f, 0.2f, 0.3f, Vector3.one, Vector3.zero);
            shaker.startDelay = 0.2f;

            float moved = 0f;
            for (int i = 0; i < 10; i++)
            {
                // Ten frames of 0.05s cover the 0.2s delay and part of the shake, and the largest
                // offset seen is kept.
                EngineLoop.Frame(0.05f);
                moved = Mathf.Max(moved, cam.transform.localPosition.magnitude);
            }
            Assert.True(moved > 0.01f);
            // The condition is never true, so all 20 frames of 0.05s (one more second) run before
            // the position is checked.
            EngineLoop.RunUntil(() => false, 20, 0.05f);
            Assert.Equal(Vector3.zero, cam.transform.localPosition);
        }
    }
}
