/// <summary>
/// One act row with group, expression number, dialog and sound strings; PartnerData holds arrays of
/// these.
/// </summary>
public class Live2dActData
{
		public int id;
		public int group;
		public int expression;
		public string dialog;
		public string sound;
}
