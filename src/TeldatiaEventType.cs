public enum TeldatiaEventType
{
}
