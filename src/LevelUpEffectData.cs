/// <summary>
/// Pairs an integer id with one tutorial message string.
/// </summary>
public class LevelUpEffectData
{
		public int id;
		public string tutorialMessage;
}
