// Stand-in for the Unity engine (UnityEngine): WWW and WWWForm; a file:// address is read from disk, any other is never called.
using System;
using System.IO;

namespace UnityEngine
{
    // Nothing is sent anywhere, so the form keeps nothing.
    public class WWWForm
    {
        public void AddField(string fieldName, string value)
        {
        }

        public void AddBinaryData(string fieldName, byte[] contents)
        {
        }
    }

    // Done as soon as it is made: a local file's contents, or an error.
    public class WWW : CustomYieldInstruction
    {
        public WWW(string url, WWWForm form)
        {
            if (url.StartsWith("file://"))
            {
                string path = Uri.UnescapeDataString(url.Substring("file://".Length));
                if (File.Exists(path))
                {
                    bytes = File.ReadAllBytes(path);
                }
                else
                {
                    error = "Couldn't open file " + path;
                }
            }
            else
            {
                error = "no network";
            }
        }

        public bool isDone
        {
            get { return true; }
        }

        public string error { get; private set; }

        public byte[] bytes { get; private set; } = new byte[0];

        public string text
        {
            get { return new StreamReader(new MemoryStream(bytes), true).ReadToEnd(); }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }
    }
}
