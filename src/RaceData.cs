/// <summary>
/// Race id with a display name and icon atlas and sprite names.
/// </summary>
public class RaceData
{
		public int id;
		public string raceName;
		public string iconAtlas;
		public string iconSprite;
}
