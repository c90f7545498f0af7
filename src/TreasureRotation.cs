using UnityEngine;

/// <summary>
/// Turns the treasure model shown on its info panel about its vertical axis.
/// </summary>
public class TreasureRotation : MonoBehaviour
{
    private float degreesPerSecond = 30f;

    void Update()
    {
        transform.Rotate(Vector3.up, degreesPerSecond * Time.deltaTime);
    }
}
