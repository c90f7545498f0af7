/// <summary>
/// Holds WeaponType, an enum that declares no named values.
/// </summary>
public class Weapon
{
	public enum WeaponType
	{
	}
}
