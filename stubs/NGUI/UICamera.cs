// Stand-in for the NGUI kit: UICamera, sends touch messages to the objects under the finger.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy)
        {
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
        }
    }
}
