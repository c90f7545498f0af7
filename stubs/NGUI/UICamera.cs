// Stand-in for the NGUI kit: UICamera, sends touch messages to the objects under the finger.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    // The object last found under a screen point; nothing is drawn here, so nothing is ever under one.
    public static GameObject hoveredObject;

    public static bool Raycast(Vector3 inPos)
    {
        hoveredObject = null;
        return false;
    }

    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy)
        {
            if (funcName == "OnClick")
            {
                Input.s_TapFrame = Time.frameCount;
            }
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
        }
    }
}
