public class BuffData
{
	public string description;

	public string battleUI;
}
