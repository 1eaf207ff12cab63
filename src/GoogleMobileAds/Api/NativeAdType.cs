/*
 * Lists native ad kinds; CustomTemplate is the only one declared.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate,
    }
}
