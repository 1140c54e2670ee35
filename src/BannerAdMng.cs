/*
 * Shows or hides the banner ad by passing a fixed command name to the shared instance of the ad
 * dispatcher.
 */
using ByteDance.Union;

/// <summary>
/// 横幅广告
/// </summary>
public class BannerAdMng
{
    public static void ShowBanner()
    {
        Singeton<AdFunctionScript>.Instance.FunctionDispatch("banner_load_show");
    }

    public static void CloseBanner()
    {
        Singeton<AdFunctionScript>.Instance.FunctionDispatch("banner_close");
    }
}
