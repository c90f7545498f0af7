using UnityEngine;

/// <summary>
/// The travel merchant standing on the homepage; tapping the homepage's travel button opens his store.
/// </summary>
public class TravelStoreEntrance : MonoBehaviour
{
}
