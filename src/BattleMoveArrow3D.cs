/*
 * A single on-screen arrow that Awake registers and hides. Show sets its two endpoints and makes
 * it visible. While active, Update keeps it on the source and points it at the destination, using
 * the source's up axis. Change swaps the source but keeps the destination, and only while the
 * arrow is shown.
 */
using UnityEngine;

public class BattleMoveArrow3D : MonoBehaviour {
    public static BattleMoveArrow3D Inst { get; private set; }
    public GameObject src;
    public GameObject dst;
    void Awake()
    {
        Inst = this;
        gameObject.SetActive(false);
    }
    void Start()
    {
    }

    void Update()
    {
        if(src!=null)
            transform.position=src.transform.position;
        if(src!=null&&dst!=null)
            transform.LookAt(dst.transform.position,src.transform.up);
    }

    public static void Show(GameObject from, GameObject to)
    {
        Inst.src = from;
        Inst.dst = to;
        Inst.gameObject.SetActive(true);
        // Placed at the source's position and moved with it each frame so it follows that unit.
        Inst.transform.position = from.transform.position;
    }
    public static void Hide()
    {
       Inst.gameObject.SetActive(false); 
    }

    public static void Change(GameObject from)
    {
        // When the arrow is hidden, Change does nothing, so it never brings the arrow back into
        // view.
        if (!Inst.gameObject.activeSelf)
            return;
        Show(from, Inst.dst);
    }
}
