using Android.App;
using Android.OS;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace MiroLia.Mobile.Droid.Activities
{
    /// <summary>
    /// Logs each key and value of the Branch data, which arrives as a JSON string in the
    /// "BranchData" extra.
    /// </summary>
    [Activity(Label = "BranchActivity")]
    public class BranchActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            LogMessage("Branch initialization completed: ");

            // The extra must hold a JSON object; a nested value prints as JSON text through
            // ToString, and a null value prints as nothing.
            Dictionary<string, object> jsonDataDictionary = JsonConvert.DeserializeObject<Dictionary<string, object>>(Intent.GetStringExtra("BranchData"));

            foreach (string key in jsonDataDictionary.Keys)
            {
                LogMessage(key + " : " + jsonDataDictionary[key]?.ToString());
            }
        }

        private string logString = "";

        private void LogMessage(string message)
        {
            Console.WriteLine(message);

            logString += DateTime.Now.ToLongTimeString() + "> " + message + "\n";
        }
    }
}
