public class PackageSystemEnum
{
	public enum ePackageSystemType
	{
	}
}
