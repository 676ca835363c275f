// Stand-in for the Facebook SDK (Facebook.Unity): the service is not rebuilt. Init succeeds at
// once, app events are written to the log, and Canvas.Pay is billing, so it always answers unpaid.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }

    class UnpaidResult : IResult
    {
        public string Error => null;
        public bool Cancelled => true;
        public string RawResult { get; set; }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// onHideUnity is never called in this stub.
        /// </summary>
        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            Debug.Log("FB.Init");
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp() => Debug.Log("FB.ActivateApp");

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
            => Debug.Log("FB.LogAppEvent " + logEvent + (valueToSum == null ? "" : " " + valueToSum)
                + (parameters == null ? "" : " {" + string.Join(", ", parameters.Select(p => p.Key + ": " + p.Value)) + "}"));

        public static class Canvas
        {
            /// <summary>
            /// Every argument but product, action and quantity is ignored, and the callback runs at
            /// once with a cancelled result; the SDK opens a payment dialog and answers later.
            /// </summary>
            public static void Pay(string product, string action = "purchaseitem", int quantity = 1, int? quantityMin = null, int? quantityMax = null,
                string requestId = null, string pricepointId = null, string testCurrency = null, FacebookDelegate<IResult> callback = null)
            {
                Debug.Log("FB.Canvas.Pay " + product + " " + action + " x" + quantity);
                callback?.Invoke(new UnpaidResult { RawResult = "{\"product\": \"" + product + "\", \"status\": \"cancelled\"}" });
            }
        }
    }
}

namespace Facebook.Unity.Example
{
    // The SDK example menus' base, written from Pay's calls: OnGUI draws the menu through GetGui.
    public abstract class MenuBase : MonoBehaviour
    {
        protected abstract void GetGui();

        protected void OnGUI() => GetGui();

        protected void LabelAndTextField(string label, ref string text)
        {
            GUILayout.Label(label);
            text = GUILayout.TextField(text);
        }

        protected bool Button(string label) => GUILayout.Button(label);

        protected void HandleResult(IResult result)
        {
            if (result == null) Debug.Log("Null Response");
            else if (!string.IsNullOrEmpty(result.Error)) Debug.Log("Error Response: " + result.Error);
            else if (result.Cancelled) Debug.Log("Cancelled Response: " + result.RawResult);
            else Debug.Log("Success Response: " + result.RawResult);
        }
    }
}
