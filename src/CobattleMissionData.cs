/// <summary>
/// An empty class without members or a base type.
/// </summary>
public class CobattleMissionData
{
}
