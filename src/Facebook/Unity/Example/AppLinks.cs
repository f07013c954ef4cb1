/*
 * Shows a button that fetches the app link data the app was opened with. On mobile builds it adds
 * a second button for deferred app link data. Both requests report through HandleResult.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Facebook.Unity.Example
{
    internal class AppLinks : MenuBase
    {
        protected override void GetGui()
        { 
        	if (this.Button("Get App Link"))
            {
                FB.GetAppLink(this.HandleResult);
            }

            if (Constants.IsMobile)
            {
                if (this.Button("Fetch Deferred App Link"))
                {
                    FB.Mobile.FetchDeferredAppLinkData(this.HandleResult);
                }
            }
        }
    }
}
