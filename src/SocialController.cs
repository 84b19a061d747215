/*
 * Shared social flags. isShopClickYes is set when the weapon shop's error panel is answered yes.
 */
public static class SocialController {
	public static bool isShopClickYes = false;
}
