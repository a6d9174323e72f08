// Stand-in for C2SModule, the Hive SDK (sign-in, social, push, promotion and in-app billing) that
// HiveBinder drives. Every call answers true ("request accepted") and its result reaches the delegate set
// with Social.SetCommonResultDelegate later, as the SDK's callbacks do: from a callback receiver object's
// Update in the player loop (or DeliverPending()).
// Sign-in signs the game in with its account on the device: the one it chose last (the device's prefs
// "hive.game_vid"/"hive.game_uid"), else a local guest (GuestVid/GuestUid, generated once for the run). Where the
// device is signed in to a Hive account of its own (the device's setting "hive.device_vid"/"hive.device_uid") that
// differs from the game's, sign-in offers the choice: type "select" with the device's account as the used vid and
// the game's as the current one (the vid signed in meanwhile); the game hands both back (type "select",
// usedVidData/currentVidData) and the player takes the used one where its data names a player (it answers as signed
// in and becomes the game's account), else the game's own. The guest has no
// Facebook account, so SNS user/friends/invite requests answer with an error. There is no offerwall.
// Billing answers unpaid: a purchase fails unless a test's own code sets Inapp.PurchasesPaid = true
// (a static switch, false by default, with no setting or environment variable behind it).
// The store's product query (the products of Initialize's Inapp.pidList) answers as Inapp_Description with the
// listed products that the store sells: their prices and currency from the settings file Hive/products.json.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class C2SModule
{
    public enum Api
    {
        Social_Initialize,
        Social_Show,
        Sns_Login,
        Sns_Logout,
        Sns_Show,
        Sns_User,
        Sns_Friends,
        Sns_Message,
        Push_Register,
        Push_Unregister,
        Push_Description,
        Promotion_Show,
        Inapp_Description,
        Inapp_Purchase,
        Inapp_Restore,
        Inapp_Finish
    }

    public delegate void ResultDelegate(Api api, Parameter arg, Error error);

    public class Parameter : Dictionary<string, object>
    {
    }

    public class Error
    {
        public int code;

        public string message;

        public Error(int code, string message)
        {
            this.code = code;
            this.message = message;
        }

        public override string ToString()
        {
            return "C2SModule.Error(" + code + ", " + message + ")";
        }
    }

    private struct Result
    {
        public Api api;

        public Parameter arg;

        public Error error;
    }

    private static ResultDelegate resultDelegate;

    private static List<Result> pending = new List<Result>();

    private static C2SModuleCallbackReceiver receiver;

    private static void Post(Api api, Parameter arg, Error error)
    {
        pending.Add(new Result { api = api, arg = arg, error = error });
        if (receiver == null)
        {
            GameObject go = new GameObject("C2SModuleCallbackReceiver");
            UnityEngine.Object.DontDestroyOnLoad(go);
            receiver = go.AddComponent<C2SModuleCallbackReceiver>();
        }
    }

    private static Parameter Make(params object[] keysAndValues)
    {
        Parameter p = new Parameter();
        for (int i = 0; i + 1 < keysAndValues.Length; i += 2)
        {
            p[(string)keysAndValues[i]] = keysAndValues[i + 1];
        }
        return p;
    }

    // Hands every waiting result to the result delegate, in order (results posted meanwhile wait for the next call).
    public static void DeliverPending()
    {
        List<Result> batch = pending;
        pending = new List<Result>();
        foreach (Result r in batch)
        {
            if (resultDelegate != null)
            {
                resultDelegate(r.api, r.arg, r.error);
            }
        }
    }

    public static class Social
    {
        public static void SetCommonResultDelegate(ResultDelegate d)
        {
            resultDelegate = d;
        }

        // Signed in earlier in this run: the SDK reports an automatic guest sign-in; else no auto login.
        public static bool Initialize(Parameter arg, out Error error)
        {
            error = null;
            Post(Api.Social_Initialize, Sns.signedIn ? Make("autoLoginType", "guest") : new Parameter(), null);
            Inapp.Describe(arg == null || !arg.ContainsKey("Inapp") ? null : arg["Inapp"] as Parameter);
            return true;
        }

        public static bool Show(Parameter arg, out Error error)
        {
            error = null;
            Post(Api.Social_Show, new Parameter(), null);
            return true;
        }
    }

    public static class Sns
    {
        private static readonly System.Random random = new System.Random();

        public static readonly string GuestVid = "10" + random.Next(10000000, 99999999);

        public static readonly string GuestUid = "20" + random.Next(10000000, 99999999);

        private static readonly string sessionToken = Guid.NewGuid().ToString("N");

        internal static bool signedIn;

        public static bool Login(Parameter arg, out Error error)
        {
            error = null;
            signedIn = true;
            string vid = PlayerPrefs.GetString("hive.game_vid", GuestVid), uid = PlayerPrefs.GetString("hive.game_uid", GuestUid);
            string deviceVid = PlayerPrefs.GetString("hive.device_vid", ""), deviceUid = PlayerPrefs.GetString("hive.device_uid", "");
            Parameter used = arg != null && arg.ContainsKey("usedVidData") ? (Parameter)arg["usedVidData"] : null;
            if (used != null && (string)used["vid"] == deviceVid && !string.IsNullOrEmpty(((Parameter)used["data"])["name"] as string))
            {
                // the choice: the used account (the device's) is taken where it has a player (its data's name)
                PlayerPrefs.SetString("hive.game_vid", deviceVid);
                PlayerPrefs.SetString("hive.game_uid", deviceUid);
                PlayerPrefs.Save();
                Post(Api.Sns_Login, Make("vid", deviceVid, "uid", deviceUid, "sessionToken", sessionToken, "type", "sns"), null);
            }
            else if (used == null && deviceVid != "" && deviceVid != vid)
            {
                Post(Api.Sns_Login, Make("vid", vid, "sessionToken", sessionToken, "type", "select", "usedVid", deviceVid, "currentVid", vid), null);
            }
            else
            {
                Post(Api.Sns_Login, Make("vid", vid, "uid", uid, "sessionToken", sessionToken, "type", vid == GuestVid ? "guest" : "sns"), null);
            }
            return true;
        }

        public static bool Logout(Parameter arg, out Error error)
        {
            error = null;
            signedIn = false;
            Post(Api.Sns_Logout, null, null);
            return true;
        }

        public static bool Show(Parameter arg, out Error error)
        {
            error = null;
            Post(Api.Sns_Show, new Parameter(), null);
            return true;
        }

        public static bool User(Parameter arg, out Error error)
        {
            error = null;
            Post(Api.Sns_User, new Parameter(), new Error(100, "the guest has no SNS account"));
            return true;
        }

        public static bool Friends(Parameter arg, out Error error)
        {
            error = null;
            Post(Api.Sns_Friends, Make("friends_accounts", new List<object>()), null);
            return true;
        }

        // A Hive message to a player (vid) is sent; an SNS (e.g. Facebook) invite fails for the guest.
        public static bool Message(Parameter arg, out Error error)
        {
            error = null;
            if (arg != null && arg.ContainsKey("service"))
            {
                Post(Api.Sns_Message, new Parameter(), new Error(100, "the guest has no SNS account"));
            }
            else
            {
                Post(Api.Sns_Message, Make("vid", arg == null ? null : (arg.ContainsKey("vid") ? arg["vid"] : null)), null);
            }
            return true;
        }
    }

    public static class Push
    {
        private static bool usePush = true;

        private static readonly Dictionary<int, Parameter> localPushes = new Dictionary<int, Parameter>();

        public static bool Register(Parameter arg, out Error error)
        {
            error = null;
            localPushes[Convert.ToInt32(arg["pushId"])] = arg;
            Post(Api.Push_Register, Make("pushId", arg["pushId"]), null);
            return true;
        }

        public static bool Unregister(Parameter arg, out Error error)
        {
            error = null;
            localPushes.Remove(Convert.ToInt32(arg["pushId"]));
            Post(Api.Push_Unregister, Make("pushId", arg["pushId"]), null);
            return true;
        }

        public static bool Description(Parameter arg, out Error error)
        {
            error = null;
            if (arg != null && arg.ContainsKey("usePush"))
            {
                usePush = (bool)arg["usePush"];
            }
            Post(Api.Push_Description, Make("usePush", usePush), null);
            return true;
        }
    }

    public static class Promotion
    {
        // Hive's offerwall states: 0 enabled, 1 disabled. The stand-in has no offerwall.
        private const int OfferwallDisabled = 1;

        public static bool Show(Parameter arg, out Error error)
        {
            error = null;
            Post(Api.Promotion_Show, new Parameter(), null);
            return true;
        }

        public static int GetOfferwallState()
        {
            return OfferwallDisabled;
        }
    }

    public static class Inapp
    {
        // Test hook: only a test's own code sets this. False: every purchase fails unpaid.
        public static bool PurchasesPaid;

        // Paid purchases not yet finished (Finish), handed out again by Restore.
        private static readonly List<Parameter> unfinished = new List<Parameter>();

        // The products of the query's pidList that the settings file prices: pid, currency, price in millionths and
        // as the store writes it ("USD|4.99").
        internal static void Describe(Parameter query)
        {
            List<string> pids = query == null || !query.ContainsKey("pidList") ? null : query["pidList"] as List<string>;
            if (pids == null)
            {
                return;
            }
            using System.IO.Stream file = typeof(C2SModule).Assembly.GetManifestResourceStream("Hive.products.json");
            System.Text.Json.JsonElement settings = System.Text.Json.JsonDocument.Parse(file).RootElement;
            string currency = settings.GetProperty("currencyCode").GetString();
            List<object> list = new List<object>();
            foreach (string pid in pids)
            {
                if (settings.GetProperty("prices").TryGetProperty(pid, out System.Text.Json.JsonElement price))
                {
                    decimal amount = price.GetDecimal();
                    list.Add(Make("pid", pid, "currencyCode", currency, "amountMicros", (long)(amount * 1000000),
                        "formattedString", currency + "|" + amount.ToString(System.Globalization.CultureInfo.InvariantCulture)));
                }
            }
            Post(Api.Inapp_Description, Make("list", list), null);
        }

        public static bool Purchase(Parameter arg, out Error error)
        {
            error = null;
            string pid = arg == null ? null : arg["pid"] as string;
            if (!PurchasesPaid || pid == null)
            {
                Post(Api.Inapp_Purchase, new Parameter(), new Error(1, "purchase not paid"));
                return true;
            }
            string receipt = "{\"orderId\":\"" + Guid.NewGuid().ToString("N") + "\",\"productId\":\"" + pid + "\",\"purchaseState\":0}";
            Dictionary<string, object> receiptData = new Dictionary<string, object>();
            receiptData["GOOGLEPLAY_RECEIPT"] = receipt;
            receiptData["GOOGLEPLAY_SIGNATURE"] = Convert.ToBase64String(System.Security.Cryptography.SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(receipt)));
            Parameter result = Make("pid", pid, "receipt", receiptData);
            unfinished.Add(result);
            Post(Api.Inapp_Purchase, result, null);
            return true;
        }

        public static bool Restore(Parameter arg, out Error error)
        {
            error = null;
            if (unfinished.Count == 0)
            {
                Post(Api.Inapp_Restore, new Parameter(), null);
            }
            foreach (Parameter p in unfinished)
            {
                Post(Api.Inapp_Restore, p, null);
            }
            return true;
        }

        public static bool Finish(Parameter arg, out Error error)
        {
            error = null;
            unfinished.Clear();
            Post(Api.Inapp_Finish, new Parameter(), null);
            return true;
        }
    }
}

// The object the SDK's results arrive through: delivers them once per frame.
public class C2SModuleCallbackReceiver : MonoBehaviour
{
    public void Update()
    {
        C2SModule.DeliverPending();
    }
}
