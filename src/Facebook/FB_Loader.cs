/*
 * Loaders choose the Facebook integration: Android gets its component from the factory, and web
 * canvas names the class to load remotely.
 */
using System;
using UnityEngine;
using Facebook.MiniJSON;
using Facebook;

namespace Facebook
{
    public class AndroidFacebookLoader : global::FB.CompiledFacebookLoader
    {
        override protected IFacebook fb
        {
            get
            {
                return FBComponentFactory.GetComponent<AndroidFacebook>();
            }
        }
    }
}

namespace Facebook
{
    public class CanvasFacebookLoader : global::FB.RemoteFacebookLoader
    {
        override protected String className
        {
            get
            {
                // The class name this loader reports for canvas builds.
                return "CanvasFacebook";
            }
        }
    }
}
