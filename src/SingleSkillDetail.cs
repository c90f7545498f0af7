/// <summary>
/// An empty class with no fields, members or behavior.
/// </summary>
public class SingleSkillDetail
{
}
