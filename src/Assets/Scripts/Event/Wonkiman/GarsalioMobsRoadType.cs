/// <summary>
/// Monster road shapes; the wonkiman panel cycles through the first four only.
/// </summary>
public enum GarsalioMobsRoadType
{
	Line,
	Cross,
	Tilde,
	Circle,
	SMan
}
