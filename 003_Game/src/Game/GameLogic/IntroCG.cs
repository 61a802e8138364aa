/*
 * Plays an intro cut scene through the Director component on the scene object named "CutScene" and
 * raises OnComplete when it finishes. Init must run before Play so the director is found and its
 * event listener is set. Completion comes either from the director's "COMPLETE" event or from
 * GoToEnd, and both go through ProcessComplete. Without a director, Play completes at once.
 */
using UnityEngine;
using GameFramework;
using Engine.Utility;
using Ark.CutScene;

namespace Game.GameLogic
{
    public class IntroCG
    {
        private static IntroCG _instance = null;

        public static IntroCG Instance()
        {
            if ( _instance == null )
            {
                _instance = new IntroCG();
            }
            return _instance;
        }

        public delegate void Listener();

        public Listener OnComplete;

        private Director _director;

        private bool _isPlayed = false;
        private bool _isCompleted = false;


        public void Init()
        {
            GameObject go = GameObject.Find( "CutScene" );
            if ( go != null )
            {
                _director = go.GetComponent < Director >();
            }

            if ( _director != null )
            {
                _director.SetEventListener( OnEvent );
            }
        }

        public bool IsPlayed()
        {
            return _isPlayed;
        }

        public bool IsPlaying()
        {
            if ( _director == null )
                return false;

            // Turns false as soon as completion is processed, even if the director still reports
            // that it is playing.
            return _director.IsPlaying() && !_isCompleted;
        }

        public void Play()
        {
            _isPlayed = true;
            // Resetting this flag lets a second Play raise OnComplete again.
            _isCompleted = false;
            if ( _director == null )
            {
                ProcessComplete();
                return;
            }
            _director.Play();
        }

        public void GoToEnd()
        {
            if ( !IsPlaying() )
                return;

            if ( _director != null )
            {
                //这里的播放结束会调要用到↑的回调，所以要加这个ProcessComplete()
                _director.GoToEnd();
            }

            // The _isCompleted guard in ProcessComplete means this call and the director's own end
            // event raise OnComplete only once between them.
            ProcessComplete();
        }

        private void OnEvent(string name)
        {
            if ( name == "COMPLETE" )
            {
                ProcessComplete();
            }
        }

        private void ProcessComplete()
        {
            if ( _isCompleted ) //防止多次调用	
            {
                return;
            }

            _isCompleted = true;

            if ( OnComplete != null )
            {
                OnComplete();
            }
        }
    }
}
