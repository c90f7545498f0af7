public class PackageSystemEnum
{
	/// <summary>
	/// The three value packages, numbered as ValuePackage.ValuePackageType and the kit type of
	/// SelectiveKitTipData.
	/// </summary>
	public enum ePackageSystemType
	{
		LevelUpdatePackage_Type = 0,
		SmallMoneyGodPackage_Type = 1,
		Material_TypePackage_Type = 2,
	}
}
