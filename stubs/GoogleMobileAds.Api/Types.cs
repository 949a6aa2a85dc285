// Stand-in for the mobile ads service's API types (not its code): only the types that the client
// interfaces in src/GoogleMobileAds name. No advert is ever loaded here.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class AdSize { }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }
}
