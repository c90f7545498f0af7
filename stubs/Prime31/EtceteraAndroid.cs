// Stand-in for Prime31's Etcetera plug-in: the Android calls; there is no device, so they do nothing.
namespace Prime31
{
    public class EtceteraAndroid
    {
        public static void initTTS()
        {
        }

        public static void inlineWebViewShow(string url, int x, int y, int width, int height)
        {
        }

        public static void inlineWebViewClose()
        {
        }
    }
}
