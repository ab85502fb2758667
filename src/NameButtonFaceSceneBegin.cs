/// <summary>
/// Names of the Menu's screenshot, invite and gift buttons.
/// </summary>
public class NameButtonFaceSceneBegin
{
	public static string btnScreenShot = "ButtonScreenShot";
	public static string btnInvite = "ButtonInvite";
	public static string btnGift = "ButtonGift";
	public static string btnGiftNo = "ButtonGiftNo";
	public static string btnGiftYes = "ButtonGiftYes";
}
