/// <summary>
/// Sound identifiers; the only member, _test_sound, has value 0.
/// </summary>
public enum SoundEnum
{
	_test_sound
}
