/// <summary>
/// Tip text tied to a kit type number.
/// </summary>
public class SelectiveKitTipData
{
		public long id;
		public int kitType;
		public string content;
}
