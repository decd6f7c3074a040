/*
 * Holds two persistent AdMob banner views in statics: a standard banner at the bottom and a medium
 * rectangle in the centre, both using the same unit id. Awake builds both views and initialises
 * MobileAds, so it must run before any other method, which would otherwise find the views null.
 * The Request methods replace a view with a freshly loaded one, and the Hide methods hide views
 * without destroying them. Each method logs a coloured tag.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine.UI;
public class AdMobAds : MonoBehaviour
{
    public static AdMobAds AdMobRef;
    static BannerView bannerView;
    static BannerView rectangleView;
    public void Awake()
    {
        // A later copy destroys itself, so the static views stay the first one's.
        if (AdMobRef != null)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        AdMobRef = gameObject.GetComponent<AdMobAds>();

        string appId = "YOUR_ADMOB_APP_ID";

        string adUnitId = "YOUR_ADMOB_BANNER_UNIT_ID";

        // Both views are only constructed here; no ad loads until RequestBanner or
        // RequestBannerRectangle is called.
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);

        rectangleView = new BannerView(adUnitId, AdSize.MediumRectangle, AdPosition.Center);


        MobileAds.Initialize(appId);
    }

    public void Start()
    {

    }
    public void RequestBanner()
    {
        Color color = Color.blue;
        string message = "show bot";
        // Builds a rich-text hex colour from the colour's channels: blue (0, 0, 1) becomes
        // "0000FF", and red in the Hide methods becomes "FF0000".
        print(string.Format("<color=#{0:X2}{1:X2}{2:X2}>{3}</color>", (byte)(color.r * 255f), (byte)(color.g * 255f), (byte)(color.b * 255f), message));
        string adUnitId = "YOUR_ADMOB_BANNER_UNIT_ID";

        // Each call destroys the stored view and builds a fresh one, so HideBannerBottom and
        // HideBanners reach the one on screen.
        bannerView.Destroy();
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        bannerView.LoadAd(request);
    }

    /// <summary>
    /// Destroys and rebuilds the centre rectangle, then loads it, matching RequestBanner's pattern.
    /// </summary>
    public void RequestBannerRectangle()
    {
        Color color = Color.blue;
        string message = "showMid";
        print(string.Format("<color=#{0:X2}{1:X2}{2:X2}>{3}</color>", (byte)(color.r * 255f), (byte)(color.g * 255f), (byte)(color.b * 255f), message));
        string adUnitId = "YOUR_ADMOB_BANNER_UNIT_ID";
        rectangleView.Destroy();
        rectangleView = new BannerView(adUnitId, AdSize.MediumRectangle, AdPosition.Center);
        AdRequest request = new AdRequest.Builder().Build();
        rectangleView.LoadAd(request);
    }

    /// <summary>
    /// A hidden view stays allocated until the next Request call for it destroys and replaces it.
    /// </summary>
    public void HideBanners()
    {
        Color color = Color.red;
        string message = "Hide all";
        print(string.Format("<color=#{0:X2}{1:X2}{2:X2}>{3}</color>", (byte)(color.r * 255f), (byte)(color.g * 255f), (byte)(color.b * 255f), message));

        rectangleView.Hide();
        bannerView.Hide();
    }
    public void HideBannerBottom()
    {
        Color color = Color.red;
        string message = "Hide Banner Bot";
        print(string.Format("<color=#{0:X2}{1:X2}{2:X2}>{3}</color>", (byte)(color.r * 255f), (byte)(color.g * 255f), (byte)(color.b * 255f), message));
        bannerView.Hide();

    }
    public void HideBannerCentre()
    {
        Color color = Color.red;
        string message = "Hide Banner Mid";
        print(string.Format("<color=#{0:X2}{1:X2}{2:X2}>{3}</color>", (byte)(color.r * 255f), (byte)(color.g * 255f), (byte)(color.b * 255f), message));
        rectangleView.Hide();

    }
}
