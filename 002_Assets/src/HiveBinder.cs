/*
 * Wraps the C2SModule SDK behind one lazily created singleton. Its constructor initializes the SDK
 * with nested per-module parameters, and every asynchronous result comes back through one static
 * ResultDelegate that switches on the Api value. That dispatcher writes the shared static state
 * (vid, uid, sessionToken, is_initialized_, is_guest_, must_sync_hive_, notification, item_infos)
 * and raises the static events that callers subscribe to. The static request methods build a
 * Parameter and make one call, usually only logging a synchronous failure and leaving the outcome
 * to the dispatcher. Price lookups return nothing until an Inapp_Description result has filled
 * item_infos.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using JsonFx.Json;
using UnityEngine;

public class HiveBinder
{ 
    /// <summary>
    /// Set from the "vid" key of each Sns_Login result and never cleared here, so it survives a
    /// logout.
    /// </summary>
    private static string vid = null;
    /// <summary>
    /// Set from the "uid" key of an Sns_Login result and set to null on Sns_Logout, which is what
    /// is_authenticated tests.
    /// </summary>
    private static string uid = null;

    private static string gameId = null;
    /// <summary>
    /// Taken from the "sessionToken" key of an Sns_Login result; null until one arrives.
    /// </summary>
    private static string sessionToken = null;
    /// <summary>
    /// Cached push setting, written only when a Push_Description result carries "usePush";
    /// push_option and get_notification_status read it.
    /// </summary>
    public static bool notification = false;

    /// <summary>
    /// Sent as the "pidList" of the Inapp module at initialization and indexed by purchase_test.
    /// </summary>
    public static List<string> android_products = new List<string>()
    {
        "com.miveno.dungeonlink.android.google.global.normal.20gems",
        "com.miveno.dungeonlink.android.google.global.normal.40gems",
        "com.miveno.dungeonlink.android.google.global.normal.100gems",
        "com.miveno.dungeonlink.android.google.global.normal.200gems",
        "com.miveno.dungeonlink.android.google.global.normal.300gems",
        "com.miveno.dungeonlink.android.google.global.normal.400gems",
        "com.miveno.dungeonlink.android.google.global.normal.600gems",
        "com.miveno.dungeonlink.android.google.global.normal.1000gems",
        "com.miveno.dungeonlink.android.google.global.normal.1600gems",
        "com.miveno.dungeonlink.android.google.global.normal.2000gems",
        "com.miveno.dungeonlink.android.google.global.normal.1package",
        "com.miveno.dungeonlink.android.google.global.normal.2package",
        "com.miveno.dungeonlink.android.google.global.normal.3package",
        "com.miveno.dungeonlink.android.google.global.normal.4package",
        "com.miveno.dungeonlink.android.google.global.normal.5package",
        "com.miveno.dungeonlink.android.google.global.normal.6package",
        "com.miveno.dungeonlink.android.google.global.normal.7package",
        "com.miveno.dungeonlink.android.google.global.normal.8package",
        "com.miveno.dungeonlink.android.google.global.normal.9package",
        "com.miveno.dungeonlink.android.google.global.normal.10package",
        "com.miveno.dungeonlink.android.google.global.normal.1costume",
        "com.miveno.dungeonlink.android.google.global.normal.2costume",
        "com.miveno.dungeonlink.android.google.global.normal.5costume",
        "com.miveno.dungeonlink.android.google.global.normal.10costume",
        "com.miveno.dungeonlink.android.google.global.normal.15costume",
        "com.miveno.dungeonlink.android.google.global.normal.20costume",
        "com.miveno.dungeonlink.android.google.global.normal.30costume",
        "com.miveno.dungeonlink.android.google.global.normal.50costume",
    };
    
    /// <summary>
    /// Each entry ends in a suffix that usd_table must contain for get_usd_price to resolve it;
    /// "8package1" here has its own table entry.
    /// </summary>
    public static List<string> ios_products = new List<string>()
    {
        "com.miveno.dungeonlink.ios.apple.global.normal.20gems",
        "com.miveno.dungeonlink.ios.apple.global.normal.40gems",
        "com.miveno.dungeonlink.ios.apple.global.normal.100gems",
        "com.miveno.dungeonlink.ios.apple.global.normal.200gems",
        "com.miveno.dungeonlink.ios.apple.global.normal.300gems",
        "com.miveno.dungeonlink.ios.apple.global.normal.400gems",
        "com.miveno.dungeonlink.ios.apple.global.normal.600gems",
        "com.miveno.dungeonlink.ios.apple.global.normal.1000gems",
        "com.miveno.dungeonlink.ios.apple.global.normal.1600gems",
        "com.miveno.dungeonlink.ios.apple.global.normal.2000gems",
        "com.miveno.dungeonlink.ios.apple.global.normal.1package",
        "com.miveno.dungeonlink.ios.apple.global.normal.2package",
        "com.miveno.dungeonlink.ios.apple.global.normal.3package",
        "com.miveno.dungeonlink.ios.apple.global.normal.4package",
        "com.miveno.dungeonlink.ios.apple.global.normal.5package",
        "com.miveno.dungeonlink.ios.apple.global.normal.6package",
        "com.miveno.dungeonlink.ios.apple.global.normal.7package",
        "com.miveno.dungeonlink.ios.apple.global.normal.8package1",
        "com.miveno.dungeonlink.ios.apple.global.normal.9package",
        "com.miveno.dungeonlink.ios.apple.global.normal.10package",
        "com.miveno.dungeonlink.ios.apple.global.normal.1costume",
        "com.miveno.dungeonlink.ios.apple.global.normal.2costume",
        "com.miveno.dungeonlink.ios.apple.global.normal.5costume",
        "com.miveno.dungeonlink.ios.apple.global.normal.10costume",
        "com.miveno.dungeonlink.ios.apple.global.normal.15costume",
        "com.miveno.dungeonlink.ios.apple.global.normal.20costume",
        "com.miveno.dungeonlink.ios.apple.global.normal.30costume",
        "com.miveno.dungeonlink.ios.apple.global.normal.50costume"
    };

    /// <summary>
    /// Raw product list from the last Inapp_Description result; each element is read as a
    /// dictionary with "pid", "formattedString", "currencyCode" and "amountMicros".
    /// </summary>
    public static List<object> item_infos = null;
	/// <summary>
	/// Keyed by the last dot-separated part of a product id, so one entry serves both the Android
	/// and iOS ids that share a suffix.
	/// </summary>
	public static Dictionary<string, double> usd_table = new Dictionary<string, double>()
	{
		{"20gems", 0.99},
		{"40gems", 1.99},
		{"100gems", 4.99},
		{"200gems", 9.99},
		{"300gems", 14.99},
		{"400gems", 19.99},
		{"600gems", 29.99},
		{"1000gems", 49.99},
		{"1600gems", 79.99},
		{"2000gems", 99.99},
		{"1package", 1.99},
		{"2package", 4.99},
		{"3package", 9.99},
		{"4package", 14.99},
		{"5package", 19.99},
		{"6package", 29.99},
		{"7package", 49.99},
		{"8package", 99.99},
		{"8package1", 99.99},
		{"9package", 79.99},
		{"10package", 0.99},
		{"1costume", 0.99},
		{"2costume", 1.99},
		{"5costume", 4.99},
		{"10costume", 9.99},
		{"15costume", 14.99},
		{"20costume", 19.99},
		{"30costume", 29.99},
		{"50costume", 49.99}
	};
    private static HiveBinder instance_ = null;
    
    /// <summary>
    /// Raised when the SDK reports a platform auto login with no stored "uuid", or an "authorized"
    /// one; exposed through sync_flag and must_sync_hive.
    /// </summary>
    public static bool must_sync_hive_ = false;
    /// <summary>
    /// Set only on the guest login branches of Social_Initialize; is_guest also requires a stored
    /// "uuid".
    /// </summary>
    public static bool is_guest_ = false;
	/// <summary>
	/// Reset to false by the constructor, so every module is configured with useStaging false.
	/// </summary>
	public static bool is_test_srv = false;

	/// <summary>
	/// Created empty on demand by get_friends.
	/// </summary>
	public static List<object> friends_ = null;
	/// <summary>
	/// Kept by the constructor so that retry_initialize can resend the same parameters.
	/// </summary>
	public static C2SModule.Parameter init_arg = null;

    /// <summary>
    /// The events below are raised from ResultDelegate or from failed request calls; initialize()
    /// clears most of them, leaving hive_setting_fail_cb and the three sns_* events attached.
    /// </summary>
    public static event HiveInitCallBack initialize_fail_cb;
	public static event HiveInitCallBack hive_login_fail_cb;
	public static event HiveInitCallBack cancel_hive_window;
    public static event HivePurchaseCallBack purchase_cb;
    public static event HivePurchaseCallBack purchase_restore_cb;
    public static event HiveLoginCallBack login_cb;
    public static event HiveLogoutCallBack logout_cb;
    public static event HiveLogoutCallBack hive_setting_fail_cb;
    public static event HiveLogoutCallBack purchase_fail_cb;
    public static event HiveLoginSelectCallBack login_select_cb;
    public static event HiveTransferCallBack transfer_cb;
	public static event HiveSnsFriendsCallBack sns_friends_cb;
	public static event HiveSnsMessageCallBack sns_message_cb;
	public static event HiveSnsUserCallBack sns_user_cb;


    public AppInfoBridge appInfo;

    public static bool is_initialized_
    {
        get;
        set;
    }

    public delegate void HiveInitCallBack();
    public delegate void HiveLoginCallBack(string vid, string uid);
    public delegate void HiveLogoutCallBack();
    public delegate void HivePurchaseCallBack(string pid, string receipt, string signature);
    public delegate void HiveLoginSelectCallBack(string used_vid, string current_vid);
    public delegate void HiveTransferCallBack(string vid, string uid);
	public delegate void HiveSnsFriendsCallBack(Dictionary<string, object> arg);
	public delegate void HiveSnsMessageCallBack(Dictionary<string, object> arg);
	public delegate void HiveSnsUserCallBack(Dictionary<string, object> arg);

    /// <summary>
    /// Creating the instance is what initializes the SDK, so the first call here starts the login
    /// flow through ResultDelegate.
    /// </summary>
    public static HiveBinder instance()
    {
        if (instance_ == null)
        {
            instance_ = new HiveBinder();
        }
        return instance_;
    }

    /// <summary>
    /// Detaches the listed handlers at once, so subscribers must attach again afterwards; it does
    /// not touch the singleton or the SDK.
    /// </summary>
    public static void initialize()
    {
        initialize_fail_cb = null;
        purchase_cb = null;
        purchase_restore_cb = null;
        purchase_fail_cb = null;
        login_cb = null;
        logout_cb = null;
        login_select_cb = null;
        transfer_cb = null;
		hive_login_fail_cb = null;
		cancel_hive_window = null;
    }

    /// <summary>
    /// Registers ResultDelegate before calling Initialize so that the asynchronous
    /// Social_Initialize result has somewhere to go.
    /// </summary>
    private HiveBinder()
    {
        is_test_srv = false;
        bool setShowLog = false;

        C2SModule.Social.SetCommonResultDelegate(ResultDelegate);

		// The root parameter holds one child Parameter per module (Sns, Inapp, Push, Promotion),
		// each carrying its own useStaging and, for some, showLog.
		C2SModule.Parameter socialInitParam = new C2SModule.Parameter();
        socialInitParam["checkAgreement"] = true;
        socialInitParam["showLog"] = setShowLog;
        socialInitParam["useStaging"] = is_test_srv;

		C2SModule.Parameter snsParam = new C2SModule.Parameter();
        snsParam["useStaging"] = is_test_srv;
        snsParam["showLog"] = setShowLog;
        socialInitParam["Sns"] = snsParam;
      
		C2SModule.Parameter inappParam = new C2SModule.Parameter();
        inappParam["useStaging"] = is_test_srv;
        inappParam["pidList"] = android_products;
        socialInitParam["Inapp"] = inappParam;

		C2SModule.Parameter pushParam = new C2SModule.Parameter();
        pushParam["useStaging"] = is_test_srv;
        socialInitParam["Push"] = pushParam;

		C2SModule.Parameter promotionParam = new C2SModule.Parameter();
        promotionParam["useStaging"] = is_test_srv;
        promotionParam["showLog"] = setShowLog;
        socialInitParam["Promotion"] = promotionParam;

        appInfo = new AppInfoBridge();
        // Language.ServerName is also sent as "serverId" inside the additionalInfo JSON of
        // promotion requests.
        socialInitParam["serverId"] = Language.ServerName;
        init_arg = socialInitParam;
        C2SModule.Error error;
        // A synchronous failure raises initialize_fail_cb at once; success only means the result
        // will arrive later through ResultDelegate.
        if (!C2SModule.Social.Initialize(socialInitParam, out error))
        {
            initialize_fail_cb();
        }
    }
    /// <summary>
    /// Single dispatcher for every SDK result: it logs the api and any error, then branches on api
    /// to update static state and raise the matching event.
    /// </summary>
    private static void ResultDelegate(C2SModule.Api api, C2SModule.Parameter arg, C2SModule.Error error)
    {
        Debug.Log(api);

        if (error != null)
        {
            Debug.LogError("Error Clause >> ");
            Debug.LogError(error.code);
            if (error.message != null)
            {
                Debug.LogError(error.message);
            }
        }

        // Only login and logout results are handled with a null arg; every other api with no
        // payload is dropped here.
        if (arg == null && api != C2SModule.Api.Sns_Login && api != C2SModule.Api.Sns_Logout)
        {
            return;
        }
		// Shared request parameter for the guest login branches of Social_Initialize below.
		C2SModule.Parameter loginReq = new C2SModule.Parameter();
        switch (api)
        {
            case C2SModule.Api.Social_Initialize:
                C2SModule.Error loginError;
                // The auto login type picks the path: platform retries or resets, guest and
                // unknown types log in as guest, and authorized only marks the state as ready and
                // needing sync.
                if (arg.ContainsKey("autoLoginType"))
                {
                    string loginType = arg["autoLoginType"] as string;
                    if (loginType != null && loginType.Equals("platform"))
                    {
                        // With no stored "uuid", a platform auto login is undone by logging out,
                        // and the Sns_Logout result later marks the binder initialized.
                        if (string.IsNullOrEmpty(PlayerPrefs.GetString("uuid", string.Empty)))
                        {
                            must_sync_hive_ = true;
                            sns_logout();
                        }
                        else
                        {
                            C2SModule.Sns.Login(null, out loginError);
                        }
                    }
                    else if (loginType != null && loginType.Equals("guest"))
                    {
                        loginReq["type"] = "guest";
                        is_guest_ = true;
                        C2SModule.Sns.Login(loginReq, out loginError);
                    }
                    else if (loginType != null && loginType.Equals("authorized"))
                    {
                        must_sync_hive_ = true;
                        is_initialized_ = true;
                    }
                    else
                    {
                        loginReq["type"] = "guest";
                        is_guest_ = true;
                        C2SModule.Sns.Login(loginReq, out loginError);
                    }
                }
                else
                {
                    loginReq["type"] = "guest";
                    is_guest_ = true;
                    C2SModule.Sns.Login(loginReq, out loginError);
                }
                break;

            case C2SModule.Api.Sns_Login:
                // A failed login without payload raises hive_login_fail_cb only when the message
                // matches "logincenter"; cancel_hive_window is reached only if that handler is
                // absent or the message is null.
                if (arg == null && error != null)
                {
					if (hive_login_fail_cb != null && error.message != null)
					{
						if (Regex.IsMatch(error.message, "logincenter"))
						{
							hive_login_fail_cb();
						}
					}
					else if (cancel_hive_window != null)
					{
						cancel_hive_window();
					}
                }
                else
                {
                    is_initialized_ = true;

                    if (arg.ContainsKey("sessionToken"))
                    {
                        sessionToken = arg["sessionToken"] as string;
                    }

					// Because vid starts null, the first login result that carries a vid also sets
					// bTransfer; transfer_cb then takes precedence over login_cb whenever it is
					// attached.
					bool bTransfer = false;
                    if (arg.ContainsKey("vid"))
                    {
                        if (vid != (arg["vid"] as string))
                        {
                            bTransfer = true;
                        }

                        vid = arg["vid"] as string;
                    }

                    if (arg.ContainsKey("uid"))
                    {
                        uid = arg["uid"] as string;
                        // Either callback fires only when "uid" is present, after vid has been
                        // updated, so handlers see the new pair.
                        if (bTransfer && transfer_cb != null)
                        {
                            transfer_cb(vid, uid);
                        }
                        else if(login_cb != null)
                        {
                            login_cb(vid, uid);
                        }
                    }

                    if (arg.ContainsKey("type"))
                    {
                        string loginType = arg["type"] as string;
                        // A "select" login hands both account ids to sns_login_ready, so that
                        // login_select_cb can pick one and answer through sns_login_select.
                        if (loginType.Equals("select") && arg.ContainsKey("currentVid"))
                        {
                            string current_vid = arg["currentVid"] as string;
                            string used_vid = arg["usedVid"] as string;
                            sns_login_ready(used_vid, current_vid);
                        }
                    }
                }
                break;

            case C2SModule.Api.Sns_Logout:
                // Clearing uid makes is_authenticated false while vid is left in place, so a later
                // login with the same vid goes to login_cb rather than transfer_cb.
                uid = null;
                if (!is_initialized_)
                {
                    is_initialized_ = true;
                }
                
                if (logout_cb != null)
                {
                    logout_cb();
                }
                break;

			case C2SModule.Api.Sns_User:
            {
				if (sns_user_cb != null)
				{
					// On error the handler receives null instead of the payload, which is how
					// subscribers can tell a failure.
					if (error != null)
					{
						arg = null;
					}
					sns_user_cb(arg);
				}

            }
				break;

            case C2SModule.Api.Sns_Friends:
				// With no handler the result is logged and dropped; nothing stores it in friends_.
				if (sns_friends_cb == null)
				{
					Debug.LogError("sns_friends_cb is null");
					return;
				}
				sns_friends_cb(arg);
				break;
			
			case C2SModule.Api.Sns_Message:
				if (sns_message_cb != null)
				{
					// As with Sns_User, a failure is logged and reported to the handler as a null
					// argument.
					if (error == null)
					{
						sns_message_cb(arg);	
					}
					else
					{
						Debug.LogError(error.code);
						if (error.message != null)
						{
							Debug.LogError(error.message);	
						}
						sns_message_cb(null);
					}
				}
				break;

            case C2SModule.Api.Push_Register:
                break;

			case C2SModule.Api.Push_Description:
			{
				if (arg.ContainsKey("usePush"))
				{
					// The cast assumes the SDK returns a boolean; this is the only place the
					// cached notification flag is updated.
					notification = (bool)arg["usePush"];
				}
			}
				break;

			case C2SModule.Api.Promotion_Show:
				break;

            case C2SModule.Api.Inapp_Description:
                {
					// Replaces the whole cached product list, so later price lookups see only the
					// most recent description.
					if (arg.ContainsKey("list"))
					{
						item_infos = arg["list"] as List<object>;
					}
                }
                break;

            case C2SModule.Api.Inapp_Restore:
                {
                    // The receipt is read as a dictionary whose Google Play receipt and signature
                    // strings are passed on with the product id.
                    if(arg.ContainsKey("pid") && arg.ContainsKey("receipt"))
                    {
                        string pid = arg["pid"] as string;
						Dictionary<string, object> receipt = arg["receipt"] as Dictionary<string, object>;
						string purchase_data = receipt["GOOGLEPLAY_RECEIPT"] as string;
						string signature = receipt["GOOGLEPLAY_SIGNATURE"] as string;
                        purchase_restore_cb(pid, purchase_data, signature);
                    }
                }
                break;

            case C2SModule.Api.Inapp_Purchase:
                {
                    // A purchase result without "pid" or "receipt" is treated as a failure and
                    // reported to purchase_fail_cb when one is attached.
                    if(arg.ContainsKey("pid") && arg.ContainsKey("receipt"))
                    {
                        string pid = arg["pid"] as string;
						Dictionary<string, object> receipt = arg["receipt"] as Dictionary<string, object>;
						string purchase_data = receipt["GOOGLEPLAY_RECEIPT"] as string;
						string signature = receipt["GOOGLEPLAY_SIGNATURE"] as string;
                        purchase_cb(pid, purchase_data, signature);
                    }
					else if (purchase_fail_cb != null)
					{
						purchase_fail_cb();
					}
                }
                break;

            case C2SModule.Api.Inapp_Finish:

                break;

            default:
                break;
        }
    }
	/// <summary>
	/// Schedules a local notification that fires after the given number of seconds, with an empty
	/// sound; a synchronous failure is ignored.
	/// </summary>
	public static void send_local_push(string title, string message, int id, long second)
    {
		C2SModule.Parameter arg = new C2SModule.Parameter();
        arg["pushId"] = id;
        arg["title"] = title;
        arg["message"] = message;
        arg["sound"] = string.Empty;
        arg["after"] = second;
		C2SModule.Error error;
        if (!C2SModule.Push.Register(arg, out error))
        {
        }
    }
	/// <summary>
	/// Cancels the local notification registered under the same pushId as in send_local_push.
	/// </summary>
	public static void unregister_push(int id)
    {
		C2SModule.Parameter arg = new C2SModule.Parameter();
        arg["pushId"] = id;
		C2SModule.Error error;
        if (!C2SModule.Push.Unregister(arg, out error))
        {
        }
    }
    /// <summary>
    /// Always asks the SDK to show its "terms" view.
    /// </summary>
    public static void social_show()
    {
		C2SModule.Parameter arg = new C2SModule.Parameter();
        arg["type"] = "terms";
		C2SModule.Error error;
        if (!C2SModule.Social.Show(arg, out error))
        {
            Debug.LogError("Social Show failed");
        }
    }
    public static void sns_show(string type)
    {
		C2SModule.Parameter arg = new C2SModule.Parameter();
        arg["type"] = type;
		C2SModule.Error error;
        if (!C2SModule.Sns.Show(arg, out error))
        {
            Debug.LogError("Sns Show failed");
        }
    }
    /// <summary>
    /// The user_type string goes through unchanged as the login "type"; the result arrives as
    /// Sns_Login in ResultDelegate.
    /// </summary>
    public static void sns_login(string user_type)
    {
		C2SModule.Parameter arg = new C2SModule.Parameter();
        arg["type"] = user_type;
		C2SModule.Error error;
        if (!C2SModule.Sns.Login(arg, out error))
        {
            Debug.LogError("Social login failed");
        }
    }
    /// <summary>
    /// Called from the "select" login branch; it simply forwards both vids to login_select_cb.
    /// </summary>
    public static void sns_login_ready(string used_vid, string current_vid)
    {
        login_select_cb(used_vid, current_vid);
    }
    /// <summary>
    /// Sends the chosen pair back as a "select" login; both dictionaries must hold "vid", "name",
    /// "gems", "gold" and "server", and a missing key throws, which the catch logs without sending
    /// any request.
    /// </summary>
    public static void sns_login_select(Dictionary<string, object> u, Dictionary<string, object> c)
    {
        try
        {
			C2SModule.Parameter arg = new C2SModule.Parameter();
            arg["type"] = "select";

            C2SModule.Parameter currentVidData = new C2SModule.Parameter();
            C2SModule.Parameter usedVidData = new C2SModule.Parameter();
            C2SModule.Parameter current_data = new C2SModule.Parameter();
            C2SModule.Parameter used_data = new C2SModule.Parameter();
            current_data["name"] = c["name"];
            current_data["gems"] = c["gems"];
            current_data["gold"] = c["gold"];
            current_data["server"] = c["server"];

            used_data["name"] = u["name"];
            used_data["gems"] = u["gems"];
            used_data["gold"] = u["gold"];
            used_data["server"] = u["server"];

            currentVidData["vid"] = c["vid"];
            currentVidData["data"] = current_data;

            usedVidData["vid"] = u["vid"];
            usedVidData["data"] = used_data;

            arg["currentVidData"] = currentVidData;
            arg["usedVidData"] = usedVidData;

            if (!C2SModule.Sns.Login(arg, out C2SModule.Error error))
            {
                Debug.LogError("sns_login_select failed");
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }
    /// <summary>
    /// A synchronous failure raises hive_setting_fail_cb; a successful request is completed by the
    /// Sns_Logout branch of ResultDelegate.
    /// </summary>
    public static void sns_logout()
    {
		C2SModule.Parameter arg = new C2SModule.Parameter();
		C2SModule.Error error;
        if (!C2SModule.Sns.Logout(arg, out error))
        {
            if (hive_setting_fail_cb != null)
            {
                hive_setting_fail_cb();
            }
        }
    }
    /// <summary>
    /// Same as show_promotion_forced with forced set to true.
    /// </summary>
    public static void show_promotion(string type)
    {
        show_promotion_forced(type, true);
    }
    public static void show_promotion_forced(string type, bool forced)
    {
		C2SModule.Parameter arg = new C2SModule.Parameter();
        arg["type"] = type;
        arg["forced"] = forced;
        // The server name goes as a JSON string, for example {"serverId":"x"}, under
        // "additionalInfo".
        Dictionary<string, object> user_data = new Dictionary<string, object>();
        user_data["serverId"] = Language.ServerName;
        string custom_str = JsonWriter.Serialize(user_data);
      
		arg["additionalInfo"] = custom_str;
		C2SModule.Error error;
        if (!C2SModule.Promotion.Show(arg, out error))
        {
            Debug.LogError("show_promotion failed");
			if (error != null)
			{
				Debug.LogError("Error Clause >> ");
				Debug.LogError(error.code);
				if (error.message != null)
				{
					Debug.LogError(error.message);	
				}
			}
        }
    }

    /// <summary>
    /// Unlike show_promotion_forced, it sends forced false and no additionalInfo.
    /// </summary>
    public static void show_promotion_test(string type)
    {
		C2SModule.Parameter arg = new C2SModule.Parameter();
        arg["type"] = type;
        arg["forced"] = false;

		C2SModule.Error error;
        if (!C2SModule.Promotion.Show(arg, out error))
        {
            Debug.LogError("show_promotion failed");
        }
    }

    public static void sns_user(string type)
    {
		C2SModule.Parameter arg = new C2SModule.Parameter();
        arg["type"] = type;
		C2SModule.Error error;
        if (!C2SModule.Sns.User(arg, out error))
        {
            Debug.LogError("Sns User failed");
        }
    }
    
    /// <summary>
    /// Sends the fixed Push description with "operationGCM" on and "operationLocal" off; the
    /// outcome is not checked.
    /// </summary>
    public static void set_push_default()
    {
		C2SModule.Parameter arg = new C2SModule.Parameter();
        arg["operationGCM"] = true;
        arg["operationLocal"] = false;
		C2SModule.Error error;
        if (!C2SModule.Push.Description(arg, out error))
        {
        }
    }
    /// <summary>
    /// The setter only sends a request; the getter still returns the old cached value until a
    /// Push_Description result with "usePush" updates notification.
    /// </summary>
    public static bool push_option
    {
        get { return notification; }
        set { set_push(value); }
    }
    private static void set_push(bool usePush)
    {
		C2SModule.Parameter arg = new C2SModule.Parameter();
        arg["usePush"] = usePush;
		C2SModule.Error error;
        if (!C2SModule.Push.Description(arg, out error))
        {
        }
    }

    public static bool get_notification_status()
    {
        return notification;
    }

    /// <summary>
    /// Detaches any restore handler, so restore results that arrive afterwards have no listener.
    /// </summary>
    public static void init_restore()
    {
        purchase_restore_cb = null;
    }

    /// <summary>
    /// Restored purchases come back one by one through the Inapp_Restore branch of ResultDelegate.
    /// </summary>
    public static void restore()
    {
		C2SModule.Error error;
        if (!C2SModule.Inapp.Restore(null, out error))
        {
            Debug.LogError("Restore failed");
        }
    }
		
    /// <summary>
    /// Indexes the Android list, so index must be from 0 to its count minus one or the list throws.
    /// </summary>
    public static void purchase_test(int index)
    {
        purchase(android_products[index]);
    }

    /// <summary>
    /// Requests one unit of the product; a synchronous failure raises purchase_fail_cb here, and a
    /// completed purchase is reported later through Inapp_Purchase.
    /// </summary>
    public static void purchase(string pid)
    {
		C2SModule.Parameter arg = new C2SModule.Parameter();
        arg["pid"] = pid;
        arg["quantity"] = 1;
		C2SModule.Error error;
        if (!C2SModule.Inapp.Purchase(arg, out error))
        {
            Debug.LogError("Purchase failed");
            if (purchase_fail_cb != null)
            {
                purchase_fail_cb();
            }
        }
    }

    public static void inapp_finish()
    {
		C2SModule.Error error;
		C2SModule.Inapp.Finish(null, out error);
    }

    /// <summary>
    /// Returns an empty string instead of null before any login has reported a vid.
    /// </summary>
    public string hive_vid
    {
        get { return vid != null ? vid : string.Empty; }
    }

    public string hive_uid
    {
        get { return uid != null ? uid : string.Empty; }
    }

    /// <summary>
    /// True only after a login result has supplied a non-empty uid and no logout has cleared it
    /// since.
    /// </summary>
    public bool is_authenticated()
    {
        return !string.IsNullOrEmpty(HiveBinder.uid);        
    }

    /// <summary>
    /// The device properties below read appInfo, which only the constructor sets, so they require
    /// an instance.
    /// </summary>
    public string os_version
    {
        get { return appInfo.getOsVersion(); }
    }

    public string device_info
    {
        get { return appInfo.getDeviceModel(); }
    }

    public string did
    {
        get { return appInfo.getDeviceId(); }
    }

    public string mac_address
    {
        get { return appInfo.getMacAddress(); }
    }

    public string version
    {
        get { return appInfo.getVersion(); }
    }

	public int get_offerwall_status()
	{
		return C2SModule.Promotion.GetOfferwallState();
	}

	public bool sync_flag
    {
        get { return must_sync_hive_; }
        set { must_sync_hive_ = value; }
    }

    /// <summary>
    /// Same value as the sync_flag getter.
    /// </summary>
    public bool must_sync_hive()
    {
        return must_sync_hive_;
    }

    public string session_token
    {
        get { return sessionToken; }
    }

    public string gameid
    {
        get { return appInfo.getGameId(); }
    }

    public bool is_initialized()
    {
        return is_initialized_;
    }

	/// <summary>
	/// Uses init_arg saved by the constructor, so the singleton must exist first; a synchronous
	/// failure logs and raises initialize_fail_cb again.
	/// </summary>
	public void retry_initialize()
    {
		C2SModule.Error error;
        if (!C2SModule.Social.Initialize(init_arg, out error))
        {
			Debug.LogError("Error : " + error);
			initialize_fail_cb();
        }
    }

    /// <summary>
    /// Requires both a stored "uuid" preference and the guest flag set by a guest login.
    /// </summary>
    public bool is_guest()
    {
        return (!string.IsNullOrEmpty(PlayerPrefs.GetString("uuid", string.Empty)) && HiveBinder.is_guest_);
    }

    /// <summary>
    /// Linear scan of item_infos; returns null when no description has arrived or no pid matches.
    /// </summary>
    public string get_product_price(string product_name)
    {
        if (item_infos == null)
        {
            return null;
        }
        for (int i = 0; i < item_infos.Count; i++)
        {
			Dictionary<string, object> item = item_infos[i] as Dictionary<string, object>;
            string pid = item["pid"] as string;
			if (pid == product_name)
            {
				string formatted = item["formattedString"] as string;
				// A KRW price is rebuilt from amountMicros: 1,200,000,000 times 1.1 gives
				// 1,320,000,000, divided by 1,000,000 gives 1320, shown as "￦1,320".
				if ((item["currencyCode"] as string == "KRW") || (formatted.Contains("￦")))
				{
					long amount = Convert.ToInt64(item["amountMicros"]);
					amount = (long)((amount * 1.1) / 1000000);
					formatted = "￦" + amount.ToString("#,##0");
				}
				else
				{
					// Other currencies keep the store's string with "|" removed and "USD"
					// replaced, so "USD0.99" becomes "$0.99".
					formatted = formatted.Replace("|", string.Empty);
					formatted = formatted.Replace("USD", "$");
				}	
                return formatted;
            }
		}
		return null;
	}

	public string get_product_currency_code(string product_name)
	{
		if (item_infos == null)
		{
			return null;
		}

		for (int i = 0; i < item_infos.Count; i++)
		{
			Dictionary<string, object> item = item_infos[i] as Dictionary<string, object>;
			string pid = item["pid"] as string;
			
			if(pid == product_name)
			{
				return item["currencyCode"] as string;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the raw micro amount (for example 990000 for 0.99), and 0 when the list is missing
	/// or the pid is not found.
	/// </summary>
	public long get_product_int_price(string product_name)
	{
		if (item_infos == null)
		{
			return 0;
		}
		for (int i = 0; i < item_infos.Count; i++)
		{
			Dictionary<string, object> item = item_infos[i] as Dictionary<string, object>;
			string pid = item["pid"] as string;
			if (pid == product_name)
			{
				return Convert.ToInt64(item["amountMicros"]);
			}
		}
		return 0;
	}

    public int GetOfferwallState()
    {
		return C2SModule.Promotion.GetOfferwallState();
    }

	/// <summary>
	/// Same alternation as get_emoji, with one more class matching whitespace, quotes, backtick and
	/// angle brackets.
	/// </summary>
	public static string emoji_id
	{
		get { return "\\uD83C[\\uDF00-\\uDFFF]|\\uD83D[\\uDC00-\\uDDFF]|\\uD83D[\\uDE00-\\uDE4F]|\\uD83D[\\uDE80-\\uDEFF]|[\\u2600-\\u26F0]|[\\u2700-\\u27B0]|[\\s\\'\\`\\<\\>]"; }
	}
	public static string get_emoji()
	{
		return "\\uD83C[\\uDF00-\\uDFFF]|\\uD83D[\\uDC00-\\uDDFF]|\\uD83D[\\uDE00-\\uDE4F]|\\uD83D[\\uDE80-\\uDEFF]|[\\u2600-\\u26F0]|[\\u2700-\\u27B0]";
	}

	/// <summary>
	/// Keeps only the part after the last dot, so "...normal.20gems" becomes "20gems" and maps to
	/// 0.99; an id with no dot is looked up whole, and an unknown suffix logs and returns 0.
	/// </summary>
	public double get_usd_price(string pid)
	{
		string[] split_data = pid.Split('.');
		pid = split_data[split_data.Length - 1];
		if (usd_table.ContainsKey(pid))
		{
			return usd_table[pid];
		}
		Debug.LogError("get usd price: invalid pid");
		return 0;
	}

	/// <summary>
	/// Never returns null: the first call creates an empty list that later calls return again.
	/// </summary>
	public static List<object> get_friends()
	{
		if (friends_ == null)
		{
			friends_ = new List<object>();
		}
		return friends_;
	}

	/// <summary>
	/// Asks the given service for received invites with a limit of one; the reply goes to
	/// sns_friends_cb through ResultDelegate.
	/// </summary>
	public static void sns_friends(string type)
	{
		C2SModule.Parameter arg = new C2SModule.Parameter();
		arg["service"] = type;
		arg["type"] = "receivedInvite";
		arg["limit"] = 1;
		C2SModule.Error error;
		if (!C2SModule.Sns.Friends(arg, out error))
		{
			Debug.LogError("sns_friends Error");
		}
	}

	/// <summary>
	/// Opens the invite dialog on the "facebook" service; the reply goes to sns_message_cb.
	/// </summary>
	public static void sns_message(string message)
	{
		C2SModule.Parameter arg = new C2SModule.Parameter();
		arg["service"] = "facebook";
		arg["type"] = "inviteDialog";
		arg["message"] = message;
		C2SModule.Error error;
		if (!C2SModule.Sns.Message(arg, out error))
		{
			Debug.LogError("sns_message Error");
		}
	}

	/// <summary>
	/// The uid argument is sent under the "vid" key together with the push and invite flags; the
	/// reply arrives as Sns_Message.
	/// </summary>
	public static void sns_message_hive(string uid, string msg, bool use_push, bool invite)
	{
		C2SModule.Parameter arg = new C2SModule.Parameter();
		arg["vid"] = uid;
		arg["message"] = msg;
		arg["usePush"] = use_push;
		arg["invite"] = invite;
		C2SModule.Error error;
		if (!C2SModule.Sns.Message(arg, out error))
		{
			Debug.LogError("Error is :" + error);
			Debug.LogError(error.code);
			if (error.message != null)
			{
				Debug.LogError(error.message);
			}
		}
	}

	public static bool is_test()
	{
		return is_test_srv;
	} 
	
}
