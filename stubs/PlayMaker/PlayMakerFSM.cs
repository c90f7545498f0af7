// Stand-in for PlayMaker: the state machine component and its template asset. No template's states
// can be had here, so the machine takes its template and events without running any state.
using UnityEngine;

public class FsmTemplate : Object
{
}

public class PlayMakerFSM : MonoBehaviour
{
    public void SetFsmTemplate(FsmTemplate template)
    {
    }

    public void SendEvent(string eventName)
    {
    }
}
