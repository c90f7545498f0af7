public class PackageSystemEnum
{
	public enum ePackageSystemType
	{
		LevelUpdatePackage_Type,
	}
}
