// Stand-in for the HUD Text add-on of the NGUI kit: floating texts over objects and their root.
// Nothing is drawn; a text added is kept until the next one.
using UnityEngine;

public class HUDText : MonoBehaviour
{
    public string text;

    public void Add(object obj, Color c, float stayDuration)
    {
        text = obj.ToString();
    }
}

public class HUDRoot : MonoBehaviour
{
    public static GameObject go;
}
