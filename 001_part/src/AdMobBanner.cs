/// <summary>
/// Sizes marked tablet are meant only for tablets.
/// </summary>
public enum AdMobBanner {
	Phone_320x50, 					// Phone_320x50 = Banner for for smartphones only (320x50)
	Tablet_300x250,					// Tablet_300x250 = MREC Banner for tablets only (300 x 250)
	Tablet_468x60,					// Tablet_468x60 = Standard Banner for tablets only (468 x 60)
	Tablet_728x90,					// Tablet_728x90 = Leaderboard banner for tablets only (728 x 90)
	SmartBanner						// SmartBanner = Smartbanner - Scales to fit the device
}
