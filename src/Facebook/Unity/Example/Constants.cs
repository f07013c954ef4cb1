/*
 * Tells whether the app runs on Android or iOS, reading Application.platform at each call.
 */
namespace Facebook.Unity.Example
{
    using UnityEngine;

    internal static class Constants
    {
        public static bool IsMobile
        {
            get
            {
                return Application.platform == RuntimePlatform.Android ||
                    Application.platform == RuntimePlatform.IPhonePlayer;
            }
        }
    }
}
