/// <summary>
/// Declares no named values, so variables of it hold zero unless cast.
/// </summary>
public enum CropType
{
}
