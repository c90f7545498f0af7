using UnityEngine;

/// <summary>
/// The player's account details: names and their rules.
/// </summary>
public static class AccountInfoManager
{
	/// <summary>
	/// A surname and a name, each taken at random from the random-name table.
	/// </summary>
	public static string GetRandomName()
	{
		RandomNameData[] names = TeldatiaModuleManager.dataModule.LoadSourceData<RandomNameData>();
		return names[Random.Range(0, names.Length)].surname + names[Random.Range(0, names.Length)].name;
	}
}
