/*
 * Recolors each child Toggle's GameOption to show which toggle in this object's ToggleGroup is on:
 * the matching toggle gets the active color and every other toggle the inactive one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ToggleGroupManager : MonoBehaviour
{
    /// <summary>
    /// Keeps overwriting while iterating, so if several toggles are on the last one found wins, and
    /// null is returned when none is on.
    /// </summary>
    Toggle DisplayActiveToggles(IEnumerable<Toggle> toggles)
    {
        Toggle toggle = null;

        foreach (var t in toggles)
        {
            if (t.isOn)
            {
                toggle = t;
            }
        }

        return toggle;
    }

    public void DisplayActiveToggle()
    {
        var activeToggle = DisplayActiveToggles(GetComponent<ToggleGroup>().ActiveToggles());
        var toggles = GetComponentsInChildren<Toggle>();

        foreach (var t in toggles)
        {
            // Matching is done by name, so toggles with the same name are all highlighted; with
            // none on, none is.
            if (activeToggle != null && t.name == activeToggle.name)
            {
                // Every child Toggle needs a GameOption component for either color call to work.
                t.GetComponent<GameOption>().SetActiveColor();
            }
            else
            {
                t.GetComponent<GameOption>().SetInActiveColor();
            }
        }

        Debug.Log("Toggle Name: " + (activeToggle != null ? activeToggle.name : string.Empty));
    }
}
