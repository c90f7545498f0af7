/// <summary>
/// Takes the server time as a long, while GetMaxApDateTime returns a DateTime.
/// </summary>
public interface IApRecoverModule
{
	ApRecoveryHandler apRecoveryHandler { get; set; }

	void SetLastAddApTime(long serverTime);

	System.DateTime GetMaxApDateTime();

	int remaining { get; }
}
