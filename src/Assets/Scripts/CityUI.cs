/// <summary>
/// City screens numbered from Landscape at zero; CityManager starts at UIDeactive, the last.
/// </summary>
public enum CityUI
{
	Landscape,
	Map,
	TownPopup,
	OptionUI,
	ProductUI,
	PromotionUI,
	AdvertisingUI,
	MyShopUI,
	OrderPaymentUI,
	OrderExchangeUI,
	UIDeactive
}
