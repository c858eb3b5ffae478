/*
 * Holds the Text and Toggle that display one task entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class StagedTask : MonoBehaviour
{
    public Text TaskText;
    public Toggle TaskToggle;
}
