/// <summary>
/// Carries only a long id and no other data.
/// </summary>
public class LockedPartnerData
{
		public long id;
}
