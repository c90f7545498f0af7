/// <summary>
/// Lifecycle stages in the order Starting, Running, Removing, Destroying, DestroyFinish, valued 0
/// to 4.
/// </summary>
public enum StateType
{
	Starting,
	Running,
	Removing,
	Destroying,
	DestroyFinish
}
