/// <summary>
/// Declares no named values; a variable of it holds zero unless cast.
/// </summary>
public enum PROS_SKILL_TYPE
{
}
