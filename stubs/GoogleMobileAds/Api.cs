// Stand-in for Google Mobile Ads (GoogleMobileAds.Api), an ad service that is not rebuilt: a banner
// is "shown" when loaded and hidden by Hide or Destroy; it prints both, and Shown lists what a
// player would see.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize("Banner");
        public static readonly AdSize MediumRectangle = new AdSize("MediumRectangle");
        readonly string name;

        AdSize(string name) { this.name = name; }

        public override string ToString() { return name; }
    }

    public enum AdPosition { Bottom, Center }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public static class MobileAds
    {
        public static void Initialize(string appId) { }
    }

    public class BannerView
    {
        /// <summary>The banners on screen now.</summary>
        public static readonly List<BannerView> Shown = new List<BannerView>();
        public AdPosition Position { get; }
        readonly AdSize size;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            size = adSize;
            Position = position;
        }

        public void LoadAd(AdRequest request)
        {
            if (!Shown.Contains(this)) Shown.Add(this);
            Console.WriteLine("banner shown: " + this);
        }

        public void Hide()
        {
            if (Shown.Remove(this)) Console.WriteLine("banner hidden: " + this);
        }

        public void Destroy() { Hide(); }

        public override string ToString() { return size + " at " + Position; }
    }
}
