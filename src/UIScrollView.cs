/*
 * Empty base type that requires a ScrollRect on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof (ScrollRect))]
public class UIScrollView : MonoBehaviour
{
}
