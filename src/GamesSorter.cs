/*
 * Keeps a list of game objects that is emptied each time the component is disabled.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GamesSorter : MonoBehaviour {
    private List<GameObject> _games = new List<GameObject>();

    private void OnDisable()
    {
        _games.Clear();
    }

    public void SortContests()
    {

    }

}
