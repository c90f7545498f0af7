/// <summary>
/// Notification row with title, message, system id, type, value, time string and repeat value.
/// </summary>
public class NotificationData
{
		public int id;
		public string title;
		public string message;
		public int systemId;
		public int type;
		public int value;
		public string time;
		public int repeat;
}
