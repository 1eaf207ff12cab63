// Stand-in for the Google Mobile Ads plug-in's types (the ad service): types only, so that
// src/GoogleMobileAds/Common builds. Nothing implements those interfaces: no job calls them.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }
}
