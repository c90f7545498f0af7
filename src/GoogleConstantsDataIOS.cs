/// <summary>
/// Mirrors GoogleConstantsData, with the same 33 achievement constants under identical names and
/// values, plus a BUNDLE_ID string that only this class declares. All members are const, so their
/// values are compiled into callers, and an edit here must be matched in GoogleConstantsData for
/// the two classes to stay equal.
/// </summary>
public static class GoogleConstantsDataIOS
{
	/// <summary>
	/// Each value equals its twin in GoogleConstantsData, so a call site can switch between the two
	/// classes without changing which achievement string it reads.
	/// </summary>
	public const string achievement_8 = "YOUR_ACHIEVEMENT_ID_8";

	public const string achievement_40 = "YOUR_ACHIEVEMENT_ID_40";

	public const string achievement_ranklv40 = "YOUR_ACHIEVEMENT_ID_RANKLV40";

	public const string achievement_100 = "YOUR_ACHIEVEMENT_ID_100";

	public const string achievement_ranklv45 = "YOUR_ACHIEVEMENT_ID_RANKLV45";

	public const string achievement_80 = "YOUR_ACHIEVEMENT_ID_80";

	public const string achievement_10 = "YOUR_ACHIEVEMENT_ID_10";

	public const string achievement_ranklv10 = "YOUR_ACHIEVEMENT_ID_RANKLV10";

	public const string achievement_15 = "YOUR_ACHIEVEMENT_ID_15";

	public const string achievement_ranklv15 = "YOUR_ACHIEVEMENT_ID_RANKLV15";

	public const string achievement_50 = "YOUR_ACHIEVEMENT_ID_50";

	public const string achievement_500 = "YOUR_ACHIEVEMENT_ID_500";

	public const string achievement_ranklv50 = "YOUR_ACHIEVEMENT_ID_RANKLV50";

	public const string achievement_ranklv55 = "YOUR_ACHIEVEMENT_ID_RANKLV55";

	public const string achievement_20 = "YOUR_ACHIEVEMENT_ID_20";

	public const string achievement_150 = "YOUR_ACHIEVEMENT_ID_150";

	public const string achievement_25 = "YOUR_ACHIEVEMENT_ID_25";

	public const string achievement_ranklv25 = "YOUR_ACHIEVEMENT_ID_RANKLV25";

	public const string achievement_60 = "YOUR_ACHIEVEMENT_ID_60";

	public const string achievement_ranklv60 = "YOUR_ACHIEVEMENT_ID_RANKLV60";

	public const string achievement_65 = "YOUR_ACHIEVEMENT_ID_65";

	public const string achievement_300 = "YOUR_ACHIEVEMENT_ID_300";

	public const string achievement_ranklv5 = "YOUR_ACHIEVEMENT_ID_RANKLV5";

	/// <summary>
	/// BUNDLE_ID sits between achievement_ranklv5 and achievement_30. It is the only member with no
	/// counterpart in GoogleConstantsData, so code that reads it cannot be pointed at the other
	/// class.
	/// </summary>
	public const string BUNDLE_ID = "com.teldatia.eoa.zhtw";

	public const string achievement_30 = "YOUR_ACHIEVEMENT_ID_30";

	public const string achievement_400 = "YOUR_ACHIEVEMENT_ID_400";

	public const string achievement_ranklv30 = "YOUR_ACHIEVEMENT_ID_RANKLV30";

	public const string achievement_35 = "YOUR_ACHIEVEMENT_ID_35";

	public const string achievement_ranklv35 = "YOUR_ACHIEVEMENT_ID_RANKLV35";

	public const string achievement_200 = "YOUR_ACHIEVEMENT_ID_200";

	public const string achievement_70 = "YOUR_ACHIEVEMENT_ID_70";

	public const string achievement_ranklv20 = "YOUR_ACHIEVEMENT_ID_RANKLV20";

	public const string achievement_3 = "YOUR_ACHIEVEMENT_ID_3";

	public const string achievement_5 = "YOUR_ACHIEVEMENT_ID_5";
}
