/*
 * Base for menus drawn with Unity's immediate GUI. Each OnGUI call runs the subclass's GetGui,
 * which draws buttons through Button. HandleResult turns a Facebook result into a status line and
 * a log entry. It checks Error first and then Cancelled, so an error outweighs a cancellation.
 */
namespace Facebook.Unity.Example
{
    using UnityEngine;

    internal abstract class MenuBase : MonoBehaviour
    {
        protected string Status { get; set; }

        protected abstract void GetGui();

        protected void OnGUI()
        {
            this.GetGui();
        }

        protected bool Button(string label)
        {
            return GUILayout.Button(label);
        }

        protected void HandleResult(IResult result)
        {
            if (!string.IsNullOrEmpty(result.Error))
            {
                this.Status = "Error - Check log for details";
                LogView.AddLog("Error Response:\n" + result.Error);
            }
            else if (result.Cancelled)
            {
                this.Status = "Cancelled - Check log for details";
                LogView.AddLog("Cancelled Response:\n" + result.RawResult);
            }
            else
            {
                this.Status = "Success - Check log for details";
                LogView.AddLog("Success Response:\n" + result.RawResult);
            }
        }
    }
}
