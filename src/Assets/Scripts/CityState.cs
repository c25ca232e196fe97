/// <summary>
/// CityManager.cityState is never assigned: its default (0) must not be WaitNextStep, or no building answers a touch.
/// </summary>
public enum CityState
{
	WaitNextStep = 1
}
