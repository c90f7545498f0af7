public class BuffData
{
	public string description;
}
