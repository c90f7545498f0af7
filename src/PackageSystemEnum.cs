public class PackageSystemEnum
{
	public enum ePackageSystemType
	{
		LevelUpdatePackage_Type,
		Material_TypePackage_Type,
	}
}
