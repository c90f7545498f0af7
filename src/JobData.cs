
/// <summary>
/// ジョブマスタ
/// </summary>
public class JobData
{
	public long		id;//encId;

	public string	name;

	public string	desc;

	public string 	iconAtlas;

	public string	icon;

	/// <summary>
	/// A second atlas and sprite pair, separate from iconAtlas and icon.
	/// </summary>
	public string 	deadIconAtlas;

	public string	deadIcon;
}
