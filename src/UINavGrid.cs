/*
 * Empty component that requires a VerticalLayoutGroup on its object.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(VerticalLayoutGroup))]

public class UINavGrid : MonoBehaviour {
}
