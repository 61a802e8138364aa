/*
 * Map loading callbacks: start, progress as a float, scene-only completion and full finish.
 */
using UnityEngine;

namespace World
{
    public interface IMapListener
    {
        void OnMapLoadFinish();

        void OnLoadingProgress(float value);

        void OnStartLoading();

        void OnSceneLoadCompleteOnly();
    }
}
