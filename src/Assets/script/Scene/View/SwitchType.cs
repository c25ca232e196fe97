/// <summary>
/// Five switch kinds, three menu and two effect; an unset field holds MenuCreate.
/// </summary>
public enum SwitchType
{
	MenuCreate,
	MenuSelect,
	MenuMove,
	EffectComplete,
	EffectCreator
}
