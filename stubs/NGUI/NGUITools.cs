// Stand-in for the NGUI kit: NGUITools, helpers on game objects.
using UnityEngine;

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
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

    public static T AddChild<T>(GameObject parent) where T : Component
    {
        GameObject go = new GameObject(typeof(T).Name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
            go.layer = parent.layer;
        }
        return go.AddComponent<T>();
    }

    public static void Destroy(Object obj)
    {
        GameObject go = obj as GameObject;
        if (go != null)
        {
            // Taken out of its parent at once, as NGUI does, so that it no longer counts as a child.
            go.transform.parent = null;
        }
        Object.Destroy(obj);
    }

    public static void DestroyImmediate(Object obj)
    {
        Object.DestroyImmediate(obj);
    }

    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        foreach (Transform child in go.transform)
        {
            SetLayer(child.gameObject, layer);
        }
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
