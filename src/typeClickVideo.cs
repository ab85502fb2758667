/// <summary>
/// Events that move the rewarded-video hints of TutoClickVideo on.
/// </summary>
public enum typeClickVideo
{
	clickGetMoney,
	clickGetGcoin,
	clickMenuButton,
	clickOnSetting,
	clickOffSetting,
	clickOnShop,
	clickOffShop,
	clickShopItem,
	clickShopGcoin,
	clickShopNow,
	clickButtonFace,
	sceenVideo
}
