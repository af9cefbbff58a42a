/// <summary>
/// Banner sizes the ad managers can show. Empty means no banner space was made, so no banner.
/// </summary>
public enum MyBannerSizeEnum
{
    Empty,
    Banner_320x50,
    Banner_468x60,
    Banner_728x90
}
