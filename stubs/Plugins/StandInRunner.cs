// Part of the plug-in stand-ins: a hidden object whose coroutines let the stand-ins answer on the
// main thread in a later frame, as the plug-ins' own native callbacks would.
using System.Collections;
using UnityEngine;

internal class StandInRunner : MonoBehaviour
{
    private static StandInRunner _instance;

    internal static void Run(IEnumerator routine)
    {
        if (_instance == null) _instance = new GameObject("PluginCallbacks").AddComponent<StandInRunner>();
        _instance.StartCoroutine(routine);
    }

    internal static IEnumerator NextFrame(System.Action action)
    {
        yield return null;
        action();
    }
}
