/// <summary>
/// Kinds of text the town UI updates: none, coin, cash, nickname, message memo, heart and fatigue.
/// </summary>
public enum TownUI_TextType
{
	None,
	Coin,
	Cash,
	Nick,
	MsgBoxMemo,
	Heart,
	Fatigue
}
