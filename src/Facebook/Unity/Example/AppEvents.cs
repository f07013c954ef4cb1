/*
 * Shows one button that logs an achievement-unlocked app event with a description parameter. It
 * then sets the status text and adds a log line that points to the analytics page for this app id.
 */
using System.Collections.Generic;
using UnityEngine.UI;

namespace Facebook.Unity.Example
{
    internal class AppEvents : MenuBase
    {
        protected override void GetGui()
        {
            if (this.Button("Log FB App Event"))
            {
                this.Status = "Logged FB.AppEvent";
                // The second argument is null, so no value to sum is attached and only the
                // description parameter is sent.
                FB.LogAppEvent(
                    AppEventName.AchievementUnlocked,
                    null,
                    new Dictionary<string, object>() { { AppEventParameterName.Description, "Clicked 'Log AppEvent' button" } });
                LogView.AddLog(
                    "You may see results showing up at https://www.facebook.com/analytics/" + FB.AppId);
            }
        }
    }
}
