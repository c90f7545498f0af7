/// <summary>
/// The game's bridge to the iOS store's billing; like the Android one, it takes no payment here.
/// </summary>
public class IapIOSManager : IapAndroidManager
{
	public override int OsType { get { return 2; } }
}
