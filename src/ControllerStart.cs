using UnityEngine;

/// <summary>
/// Sits on Begin. ControllerGrade looks it up, and nothing in these scripts calls it.
/// </summary>
public class ControllerStart : MonoBehaviour {
}
