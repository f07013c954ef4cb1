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
                // Status is set before logging, whatever the outcome.
                this.Status = "Logged FB.AppEvent";
                string eventName = AppEventName.AchievementUnlocked;
                // With a null value to sum, only the description parameter goes with the event.
                float? nullable = default(float?);
                Dictionary<string, object> dictionary = new Dictionary<string, object>();
                dictionary.Add(AppEventParameterName.Description, "Clicked 'Log AppEvent' button");
                FB.LogAppEvent(eventName, nullable, dictionary);
                LogView.AddLog(
                    "You may see results showing up at https://www.facebook.com/analytics/" + FB.AppId);
            }
        }
    }
}
