namespace Packet
{
    /// <summary>
    /// Result codes of the server's answers; 0 is success.
    /// </summary>
    public class Error
    {
        public enum Code
        {
            OK = 0,
        }
    }
}
