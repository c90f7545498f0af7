/// <summary>
/// Asset ids of the sound effects.
/// </summary>
public enum SEIndex
{
	se_ui_01,
}
