// Stand-in for the NGUI kit: UIPlaySound, plays a clip when told; no sound is played here.
using UnityEngine;

public class UIPlaySound : MonoBehaviour
{
    public AudioClip audioClip;

    public void Play()
    {
    }
}
