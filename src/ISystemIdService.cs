/// <summary>
/// Declares system ID lookups, view switching by name or ID, and open-state checks.
/// </summary>
public interface ISystemIdService
{
    void ChangeViewBySystemEnumName(string _enumName);
    void AchievementCanChangeView(int id);
    SystemIdData GetSystemIdDataByKey(int key);
    bool CheckSystemOpenState(SystemIdEnum systemId, bool showNotOpenMessage = true);
}
