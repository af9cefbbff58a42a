// Stand-in for the Facebook SDK: Init, Login, Feed and API succeed, print what they do and call
// back at once. Nothing reaches a network.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate(FBResult result);

    public enum HttpMethod { GET, POST, DELETE }

    public class FBResult
    {
        public readonly string Text;
        /// <summary>
        /// Error is never set in this stub, so callers always see null, unlike the SDK, whose
        /// results carry an error on failure.
        /// </summary>
        public readonly string Error;
        public FBResult(string text) { Text = text; }
        public override string ToString() { return Text; }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get; private set; }

        static FB()
        {
            Engine.Resetting += delegate { IsInitialized = false; IsLoggedIn = false; };
        }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            IsInitialized = true;
            Console.WriteLine("Facebook: initialized");
            if (onInitComplete != null) onInitComplete();
        }

        public static void Login(string scope, FacebookDelegate callback)
        {
            IsLoggedIn = true;
            Console.WriteLine("Facebook: logged in (" + scope + ")");
            if (callback != null) callback(new FBResult("{\"is_logged_in\":true}"));
        }

        public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "",
            string linkDescription = "", string picture = "", string mediaSource = "", string actionName = "",
            string actionLink = "", string reference = "", Dictionary<string, string[]> properties = null,
            FacebookDelegate callback = null)
        {
            Console.WriteLine("Facebook: shared " + linkName + " " + link);
            if (callback != null) callback(new FBResult("{\"post_id\":\"1\"}"));
        }

        public static void API(string query, HttpMethod method, FacebookDelegate callback, WWWForm formData)
        {
            int bytes = 0;
            // Here formData must not be null, unlike the SDK, where it is optional.
            foreach (byte[] file in formData.files.Values) bytes += file.Length;
            Console.WriteLine("Facebook: " + method + " " + query + " with " + bytes + " bytes, message: " + formData.fields["message"]);
            if (callback != null) callback(new FBResult("{\"id\":\"1\"}"));
        }
    }
}
