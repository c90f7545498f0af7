/// <summary>
/// An empty class; its instances carry no data or behavior.
/// </summary>
public class BagItemData
{
}
