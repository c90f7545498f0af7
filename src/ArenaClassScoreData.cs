/// <summary>
/// An arena class from its least points up (classType 0 to 5), with its badge and title; the
/// special class of the first rank (classType 100) takes no points (scoreMin -1).
/// </summary>
public class ArenaClassScoreData
{
	public int classType;
	public int scoreMin;
	public string badgeSpriteName;
	public string nickname;
	public string nicknameSprite;
}
