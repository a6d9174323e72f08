/*
 * Keeps a stack of screen names as navigation history and sends screen views, events, exceptions,
 * timings and purchases to Google Analytics through the GoogleAnalyticsV3 component. The first
 * instance to Start becomes the shared one, survives scene loads together with the analytics
 * object and starts its session; later copies destroy themselves. Screen changes update the stack
 * and report the new top screen. Every hit except purchases is sampled, so by default about one in
 * a hundred reaches analytics. When the player has a user ID, hits carry the user and session IDs
 * as custom values.
 */
using UnityEngine;
using System;

using System.Collections.Generic;
using Core;

[Serializable]
public class ScreenTracker:MonoBehaviour
{
    static ScreenTracker theScreenTracker;
    public GoogleAnalyticsV3 googleAnalytics;

    /// <summary>
    /// A hit is sent only when Random.Range(0, ratio) returns 0, so 100 sends about 1% of hits and
    /// 1 sends all of them.
    /// </summary>
    private int ratioOfLoggedMessages = 100; 

    /// <summary>
    /// Created only in Start of the kept instance, so a destroyed duplicate has no stack.
    /// </summary>
    private List<string> screenStack;

    void Start()
    {

        Debug.Log ("DFGA:Start()");
        if(theScreenTracker != null)
        {
            Debug.LogWarning ("DFGA duplicated, deleting");
            GameObject.Destroy (this.gameObject);
        }
        else
        {
            theScreenTracker = this;
            GameObject.DontDestroyOnLoad (this.gameObject);
            GameObject.DontDestroyOnLoad (googleAnalytics);
            googleAnalytics.StartSession ();
            Debug.Log ("DFGA: analytics session started:"+googleAnalytics);
            screenStack  = new List<string> ();
        }
    }

    public static ScreenTracker GetInstance()
    {
        return theScreenTracker;
    }

    public string CurrentScreen()
    {
        if(screenStack.Count>0)
            return screenStack[screenStack.Count-1];
        else
            return "";
    }
    public void SetScreenUnique(string s)
    {
        // Only a screen found nowhere in the history restarts it; a screen already on the stack,
        // even deep below the top, leaves the history and the analytics untouched.
        if(!ContainsScreen(s))
        {
            screenStack.Clear ();
            PushScreen (s);
        }
    }
    public void StartNewHistory(string s)
    {
        screenStack.Clear ();
        PushScreen (s);
    }
    public void PushScreen(string s)
    {
        // Pushing the screen already on top is ignored, so repeated calls neither grow the stack
        // nor resend a view.
        if( screenStack.Count>0 )
            if(CurrentScreen()==s)
                return;
        screenStack.Add (s);
        SendScreenView (s);
    }
    public void __nffe679bb831c95b67dc17819(string s)
    {
        PushScreen (s);
    }
    public void ForcePushScreen(string s)
    {
        // Unlike PushScreen, the view is always sent, while the stack still never takes the same
        // name twice in a row.
        if( screenStack.Count==0 || CurrentScreen()!=s )
            screenStack.Add (s);
        SendScreenView (s);
    }
    public void PopScreen()
    {
        if(screenStack.Count>0)
        {
            string s = CurrentScreen();
            screenStack.RemoveAt (screenStack.Count-1);
            // The stack never empties: popping the only entry puts it back and sends no view,
            // while any other pop reports the screen now on top.
            if(CurrentScreen()=="")
            {
                Debug.LogWarning ("DFGA. Have taken out last page. Will add back it for continuity");
                screenStack.Add(s);
            }
            else
                SendScreenView(CurrentScreen());
        }
    }
    public bool ContainsScreen(string s)
    {
        for (int i = 0; i < screenStack.Count; ++i) {
            if(screenStack[i]==s)
                return true;			
        }
        return false;
    }

    public void SendScreenView(  string screenName)
    {
        if(UnityEngine.Random.Range(0,ratioOfLoggedMessages)!=0)
            return;
        var appViewBuilder = new AppViewHitBuilder().SetScreenName (screenName);
        // Dimension and metric 1 carry the user ID and 2 the session ID; without a user ID the hit
        // goes out without them.
        if(PlayerProgress.GetInstance().GetUserUUID() != null)
        {
            appViewBuilder.SetCustomDimension (1, PlayerProgress.GetInstance().GetUserUUID().ToString() );
            appViewBuilder.SetCustomDimension(2, PlayerProgress.GetInstance().GetSessionUUID().ToString() );
            appViewBuilder.SetCustomMetric (1, PlayerProgress.GetInstance().GetUserUUID().ToString());
            appViewBuilder.SetCustomMetric (2, PlayerProgress.GetInstance().GetSessionUUID().ToString() );
        }
        googleAnalytics.LogScreen(appViewBuilder);
    }
    public void SendEvent(  string category, string action, string label, long value)
    {
        if(UnityEngine.Random.Range(0,ratioOfLoggedMessages)!=0)
            return;

        var eventBuilder = new EventHitBuilder().SetEventCategory (category).SetEventAction(action).SetEventLabel(label).SetEventValue(value);
        if(PlayerProgress.GetInstance().GetUserUUID() != null)
        {
            eventBuilder.SetCustomDimension (1, PlayerProgress.GetInstance().GetUserUUID().ToString() );
            eventBuilder.SetCustomDimension(2, PlayerProgress.GetInstance().GetSessionUUID().ToString() );
            eventBuilder.SetCustomMetric (1, PlayerProgress.GetInstance().GetUserUUID().ToString());
            eventBuilder.SetCustomMetric (2, PlayerProgress.GetInstance().GetSessionUUID().ToString() );
        }
        googleAnalytics.LogEvent(eventBuilder);
    }

    public void SendException(string message, bool fatal)
    {
        if(UnityEngine.Random.Range(0,ratioOfLoggedMessages)!=0)
            return;
        var builder = new ExceptionHitBuilder ().SetExceptionDescription (message).SetFatal (fatal);
        if(PlayerProgress.GetInstance().GetUserUUID() != null)
        {
            // Exception hits carry the IDs only as custom metrics, not as dimensions.
            builder.SetCustomMetric (1, PlayerProgress.GetInstance().GetUserUUID().ToString());
            builder.SetCustomMetric (2, PlayerProgress.GetInstance().GetSessionUUID().ToString() );
        }
        googleAnalytics.LogException (builder);
    }
    public void SendTiming(  string category, long timeInterval, string name, string label)
    {
        if(UnityEngine.Random.Range(0,ratioOfLoggedMessages)!=0)
            return;
        var timing = new TimingHitBuilder().SetTimingCategory (category).SetTimingInterval(timeInterval).SetTimingName(name).SetTimingLabel(label);
        if(PlayerProgress.GetInstance().GetUserUUID() != null)
        {
            timing.SetCustomDimension (1, PlayerProgress.GetInstance().GetUserUUID().ToString() );
            timing.SetCustomDimension(2, PlayerProgress.GetInstance().GetSessionUUID().ToString() );
            timing.SetCustomMetric (1, PlayerProgress.GetInstance().GetUserUUID().ToString());
            timing.SetCustomMetric (2, PlayerProgress.GetInstance().GetSessionUUID().ToString() );
        }
        googleAnalytics.LogTiming(timing);
    }

    public void SendAnalyticsTransactionAndItemHit(string transID, string itemCategory, string itemName, string itemID, double price )
    {
        // Purchases skip sampling, so every call is sent. The transaction records tax as 20% of
        // the price and no shipping, so a price of 5.00 gives 1.00 tax, plus one item at that
        // price.
        Debug.Log ("DFGA: Send transaction hit "+transID+" category: "+itemCategory+" name: "+itemName+" id: "+itemID+" price: "+price);
        googleAnalytics.LogTransaction (transID,itemCategory,price, price*0.2, 0, "USD");
        googleAnalytics.LogItem (transID,itemName,itemID,itemCategory,price, 1, "USD");
    }
    public void SetSampleRate(int ratio)
    {ratioOfLoggedMessages = ratio;}
}
