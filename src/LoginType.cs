/// <summary>
/// Login methods, where Try is zero and the rest follow in order, including Bind variants.
/// </summary>
public enum LoginType
{
    Try = 0,
    Register,
    Facebook,
    Google,
    FacebookBind,
    GoogleBind,
    GameCenter,
    GameCenterBind
}
