/*
 * Bridges to an Android Java class for Mixpanel analytics and push notifications. On Start it gets
 * Unity's current activity, obtains the Java singleton through its static Instance method, hands
 * it the activity, and posts initialization with a stored distinct id, project token and sender id
 * to the Android UI thread. On quit it posts a Flush call the same way, which relies on Start
 * having set both Java objects. The three public methods only log the single string they receive,
 * the shape Unity's messaging from native code can call.
 */
using UnityEngine;
using System;
using LitJson;

public class MixPanelPushNotifications : MonoBehaviour
{
    private AndroidJavaObject _mixPanelActivity;
    private AndroidJavaObject _activityContext = null;
    [SerializeField]
    private string _senderID = "YOUR_GCM_SENDER_ID";
    [SerializeField]
    private string _projectTokens = "YOUR_MIXPANEL_PROJECT_TOKEN";

    /// <summary>
    /// 32 random bytes from System.Random, Base64-encoded, give a 44-character string.
    /// </summary>
    string GenerateDistinctId()
    {
        System.Random random = new System.Random();
        byte[] buffer = new byte[32];
        random.NextBytes(buffer);
        return Convert.ToBase64String(buffer);
    }

    /// <summary>
    /// On first run, when the stored value is missing or empty, a new id is created, stored and
    /// saved at once, so later launches reuse the same id.
    /// </summary>
    string GetDistinctId()
    {
        var distinctId = PlayerPrefs.GetString("QUAVITIA_Fantasy");
        if (string.IsNullOrEmpty(distinctId))
        {
            distinctId = GenerateDistinctId();
            PlayerPrefs.SetString("QUAVITIA_Fantasy", distinctId);
            PlayerPrefs.Save();
        }
        return distinctId;
    }

    void Start()
    {
        if (_mixPanelActivity == null)
        {
            using (AndroidJavaClass androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                // The hosting activity serves both as the Java side's context and as the object
                // that posts work to the Android UI thread.
                _activityContext = androidClass.GetStatic<AndroidJavaObject>("currentActivity");
            }
            using (AndroidJavaClass mixPanelActivity = new AndroidJavaClass("com.miroliapteltd.pbafantasybasketball.UnityMixPanelActivity"))
            {
                if (mixPanelActivity != null)
                {
                    _mixPanelActivity = mixPanelActivity.CallStatic<AndroidJavaObject>("Instance");
                    _mixPanelActivity.Call("SetContext", _activityContext);

                    // The Java-side initialization is posted to the Android UI thread rather than
                    // called from Unity's thread; the id is read here first, as PlayerPrefs works
                    // only on Unity's thread.
                    var distinctId = GetDistinctId();
                    _activityContext.Call("runOnUiThread", new AndroidJavaRunnable(() =>
                        {
                            _mixPanelActivity.Call("InitializeMixPanel", distinctId, _projectTokens, _senderID);
                        }));
                }
            }
        }
    }

    void OnApplicationQuit()
    {
        _activityContext.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                _mixPanelActivity.Call("Flush");
            }));
    }

    public void SetContextSuccessful(string message)
    {
        Debug.Log("SetContext Successful: " + message);
    }

    public void GetInstanceIdToken(string instanceIdToken)
    {
        Debug.Log("InstanceIdToken: " + instanceIdToken);
    }

    public void GetRefreshedInstanceIdToken(string refreshedInstanceIdToken)
    {
        Debug.Log("RefreshedInstanceIdToken: " + refreshedInstanceIdToken);
    }
}
