// Stand-in for Prime31's Etcetera plug-in: the events the Android side raises; with no device none comes.
using System;
using UnityEngine;

namespace Prime31
{
    public class EtceteraAndroidManager : MonoBehaviour
    {
        public static event Action ttsInitializedEvent;
        public static event Action ttsFailedToInitializeEvent;
    }
}
