// Stand-in for the Facebook SDK (Facebook.Unity): initialization and app events are printed, not sent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// onHideUnity is ignored here, whereas the Facebook SDK calls it when its own UI covers
        /// the game.
        /// </summary>
        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            IsInitialized = true;
            Console.WriteLine("Facebook: initialized");
            onInitComplete?.Invoke();
        }

        public static void ActivateApp()
        {
            Console.WriteLine("Facebook: activate app");
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            string sum = valueToSum.HasValue ? " value=" + valueToSum.Value : "";
            string pars = parameters == null ? "" : string.Concat(parameters.Select(p => " " + p.Key + "=" + p.Value));
            Console.WriteLine("Facebook: " + logEvent + sum + pars);
        }
    }
}
