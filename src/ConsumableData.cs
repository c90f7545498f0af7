/// <summary>
/// Declares an empty class that carries no data.
/// </summary>
public class ConsumableData
{
}
