using UnityEngine;

/// <summary>
/// The battle's time limit display.
/// </summary>
public class Alarm : MonoBehaviour
{
}
