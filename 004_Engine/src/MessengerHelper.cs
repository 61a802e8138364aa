/*
 * Survives scene loads and clears Messenger each time a level finishes loading.
 */
using UnityEngine;

public sealed class MessengerHelper : MonoBehaviour {
    void Awake() {
        DontDestroyOnLoad(this.gameObject);
    }

    public void OnLevelWasLoaded(int unused) {
        Messenger.Cleanup();
    }
}
