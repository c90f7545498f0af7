// Stand-in for the NGUI kit: NGUITools, helpers on game objects.
using UnityEngine;

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)Object.Instantiate(prefab);
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
        }
        return go;
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null)
        {
            return null;
        }
        Transform t = go.transform;
        while (t != null)
        {
            T comp = t.GetComponent<T>();
            if (comp != null)
            {
                return comp;
            }
            t = t.parent;
        }
        return null;
    }

    // No camera keeps a culling mask here, so the camera for a layer is the enabled one whose object is on that layer.
    public static Camera FindCameraForLayer(int layer)
    {
        foreach (Camera cam in Object.FindObjectsOfType<Camera>())
        {
            if (cam.enabled && cam.gameObject.layer == layer)
            {
                return cam;
            }
        }
        return null;
    }
}
