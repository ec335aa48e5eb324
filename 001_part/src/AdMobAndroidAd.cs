/// <summary>
/// Android banner sizes; smartBanner fits the device width.
/// </summary>
public enum AdMobAndroidAd {
	phone320x50, 					// Phone_320x50 = Phone size banner (320 x 50)
	tablet300x250,					// Tablet_300x250 = Tablet size banner (300 x 250)
	tablet468x60,					// Tablet_468x60 = Tablet size banner (468 x 60)
	tablet728x90,					// Tablet_728x90 = Tablet size banner (728 x 90)
	smartBanner						// SmartBanner = Smartbanner - Scales to fit the device
}
