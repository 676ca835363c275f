/*
 * Initializes the Facebook SDK when the object wakes and again each time the app returns to the
 * foreground. It logs an app activation once the SDK is ready. Static helpers send three kinds of
 * app events: tutorial completion with a content id and success flag, level achieved with a level
 * string, and any named event with an optional value and parameters.
 */
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

public class FacebookSdkManager : MonoBehaviour
{
    void Awake()
    {
        //Initialize FB SDK
        initFB();
    }
    
    void OnApplicationPause(bool pauseStatus)
    {
        // Check the pauseStatus to see if we are in the foreground
        // or background
        if (!pauseStatus)
        {
            //app resume
            initFB();
        }
        
    }
    
    /// <summary>
    /// When the SDK is already initialized, this only logs activation. Otherwise it initializes
    /// first and activates inside the callback, so activation is sent only after initialization
    /// reports success.
    /// </summary>
    void initFB()
    {
        //Check if FB is initialized
        if(FB.IsInitialized) {
            FB.ActivateApp();
        }
        else
        {
            //Handle FB Initialization 
            FB.Init(() =>{
                if(FB.IsInitialized) {
                    //Signal an app activation app event
                    Debug.Log("Facebook SDK init OK");
                    FB.ActivateApp();
                } else {
                    Debug.Log("Failed to Initialize the Facebook SDK");
                }
            }, null);
        }
        
    }
    
    public static void LogCompletedTutorialEvent(string contentId, bool success)
    {
        Debug.Log("SENDING COMPLETE TUTORIAL EVENT: "+contentId);
        // The success flag is sent as an integer rather than a bool, so success false gives
        // fb_success 0.
        var parameters = new Dictionary<string, object>
        {
            {"fb_content_id", contentId},
            {"fb_success", success == true ? 1 : 0},
        };
        
        FB.LogAppEvent("fb_mobile_tutorial_completion", null, parameters);
    }
    
    public static void LogAchievedLevelEvent(string level)
    {
        Debug.Log("SENDING ACHIVED LEVEL EVENT: "+level);
        var parameters = new Dictionary<string, object>
        {
            {"fb_level", level},
        };
        
        FB.LogAppEvent("fb_mobile_level_achieved", null, parameters);
    }
    
    
    public static void LogEvent(string eventName, float? value = null, Dictionary<string, object> parameters = null)
    {
        Debug.Log("SENDING FACEBOOK EVENT: "+eventName);
        FB.LogAppEvent(eventName, value, parameters);
    }
    
}
