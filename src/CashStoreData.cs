/// <summary>
/// Declares an empty class without members or a base type.
/// </summary>
public class CashStoreData
{
}
