// The host's part of the example: the fantasy section of the scene (see Scene.cs).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    private static UIPage BuildFantasy(GameObject pages, Host host, APIManager api, GameObject header, GameObject loading)
    {
        var page = Add<FantasyPage>(Node("PBA FANTASY", pages));
        Set(api, "_loading", loading);
        return page;
    }
}
