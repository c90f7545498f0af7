// Stand-in for PlayMaker: the state machine component and its template asset. No template's states
// can be had here, so the machine holds the template and takes events without running any state.
using UnityEngine;

public class FsmTemplate : Object
{
}

public class PlayMakerFSM : MonoBehaviour
{
    public FsmTemplate FsmTemplate { get; private set; }

    public void SetFsmTemplate(FsmTemplate template)
    {
        FsmTemplate = template;
    }

    public void SendEvent(string eventName)
    {
    }
}
