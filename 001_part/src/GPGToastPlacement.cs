/// <summary>
/// Where a toast notification is placed: top, bottom or center.
/// </summary>
public enum GPGToastPlacement
{
	Top,
	Bottom,
	Center
};
