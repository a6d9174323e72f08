/*
 * Holds the game's single persistent network client. It reads server addresses from a bundled JSON
 * asset and optional override layers. It builds signed JSON POST requests and runs each one as a
 * Unity coroutine that reports error, status and parsed data to a callable. Most public
 * Request...Coroutine methods only fill a payload dictionary whose "action" key names the API path
 * and hand it to SendRequestRoutine. That routine's enumerator sends the request, classifies the
 * reply, and then either shows a maintenance, force-update or error overlay or forwards the
 * result. Alongside this, SocketWaitRoutine keeps one SocketIOConnection alive and wires event
 * handlers that share a ConnectionHolder. Fields such as busy, resetFlag, socketClosed and
 * pendingContexts are shared by coroutines and handlers, and Awake must run first so that instance
 * is set and the URLs exist before any request is built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Core;
using UnityEngine;
using ICallable = Boo.Lang.ICallable;

[System.Serializable]
public partial class DFNetwork : MonoBehaviour
{
	/// <summary>
	/// True when the loaded integer for this flag is non-zero; it is set once in the static
	/// constructor and never written again in this class.
	/// </summary>
	public static bool AUTO_RESIGN_IN;
	
	/// <summary>
	/// One of the request mode values loaded in the static constructor; the int mode argument
	/// passed to the request builders ends up compared against these values inside
	/// SendRequestEnumerator.
	/// </summary>
	public static int EXCEPTION_FORCE_RESET;
	
	/// <summary>
	/// Mode for which a failed request shows a popup, when an overlay exists, offering either a
	/// resend through OverlayStarter or a return to the title scene; SyncProgressRoutine sends with
	/// this mode.
	/// </summary>
	public static int EXCEPTION_YESNO_RESET;
	
	/// <summary>
	/// Mode for which SendRequestEnumerator skips the maintenance, force_update and error overlays
	/// and hands every outcome to the callback; login, device registration and client error reports
	/// use it so their callers see failures themselves.
	/// </summary>
	public static int EXCEPTION_CB;
	
	/// <summary>
	/// Set by the first Awake; GetInstance returns null before that, and any later copy of the
	/// component disables and destroys itself.
	/// </summary>
	private static DFNetwork instance;
	
	/// <summary>
	/// Host of the main API. Only ApplyConfig writes it, and serverHosts falls back to it for
	/// servers that have no host block of their own.
	/// </summary>
	private static string baseHost;
	
	/// <summary>
	/// API port. When it ends equal to gamePort after LoadSettings, gameUrl is replaced by baseUrl.
	/// </summary>
	private static int basePort;
	
	private static int gamePort;
	
	/// <summary>
	/// Host of the socket server, read from the "reader" config key and combined with serverPort
	/// into serverUrl.
	/// </summary>
	private static string serverHost;
	
	private static int serverPort;
	
	private static string baseUrl;
	
	/// <summary>
	/// Same shape as baseUrl but with gamePort; BuildSignedRequest chooses it only when called with
	/// true.
	/// </summary>
	private static string gameUrl;
	
	/// <summary>
	/// Address that SocketWaitRoutine gives to each new SocketIOConnection it creates.
	/// </summary>
	private static string serverUrl;
	
	/// <summary>
	/// Loaded from the "ssl" config key. It chooses https for the URLs and also turns on logging of
	/// each request body and each parsed reply.
	/// </summary>
	private static bool logRequests;
	
	/// <summary>
	/// Sent as the HTTP-REDIRECT-CHECK header on every request whenever it is not the empty string.
	/// </summary>
	private static string checkCode;
	
	/// <summary>
	/// Written from a loaded constant by the resignation-related builders just before they send.
	/// </summary>
	private static int resignMode;
	
	/// <summary>
	/// Host per server name from Language.AllServers. LoadSettings rebuilds it, and the builders
	/// that must reach another server's host look names up in it.
	/// </summary>
	private static Dictionary<string, string> serverHosts;
	
	private float progressValue;
	
	/// <summary>
	/// Map from action name to the routine that sends it, built in Awake for the session, device
	/// and progress-sync actions.
	/// </summary>
	private Dictionary<string, ICallable> requestHandlers;
	
	/// <summary>
	/// User key loaded from the PlayerPrefs entry "userkey" and replaced by SessionStore after a
	/// login. BuildSignedRequest signs with it unless the payload carries a secure_key.
	/// </summary>
	private string playerId;
	
	/// <summary>
	/// True from the moment a request is sent until its reply arrives; OpenOverlay and StartDelayed
	/// also clear it.
	/// </summary>
	private bool busy;
	
	/// <summary>
	/// While true, SendRequestEnumerator returns at once without sending anything or calling back,
	/// so no new request runs. force_update replies, unrecovered errors and DelayRoutine set it;
	/// only SetReady clears it.
	/// </summary>
	private bool resetFlag;
	
	public float get_json_progress_;
	
	/// <summary>
	/// Last non-null callback given to SocketWaitRoutine. It is kept so that reconnects started by
	/// RetryRoutine and WaitRoutine report to the same receiver.
	/// </summary>
	private ICallable socketCallback;
	
	/// <summary>
	/// Holder shared by every handler of the current socket; changing its Callback redirects all of
	/// those handlers at once.
	/// </summary>
	private DFNetwork.ConnectionHolder socketHolder;
	
	/// <summary>
	/// Component on a GameObject that survives scene loads. The end handler sets it to null, and
	/// SocketWaitRoutine does the same when it replaces the socket.
	/// </summary>
	private SocketIOConnection socket;
	
	/// <summary>
	/// Last integer received with the server_time socket event.
	/// </summary>
	private int rank;
	
	/// <summary>
	/// Set by the error, close and end handlers. While it is set, SocketWaitRoutine and
	/// RetryRoutine treat the socket as unusable and build a new one.
	/// </summary>
	private bool socketClosed;
	
	private string socketHost;
	
	/// <summary>
	/// Set when a status event's first argument is "g0"; each new connection resets it to false.
	/// </summary>
	private bool gameConnected;
	
	private bool socketStarted;
	
	/// <summary>
	/// Context value last emitted or requested. It is emitted again whenever a socket becomes ready
	/// or is reused.
	/// </summary>
	private string currentContext;
	
	private bool muted;
	
	private bool pauseState;
	
	/// <summary>
	/// Context values recorded while the socket was missing or not ready. The next
	/// serverCharTimeUpdated event emits only the newest one and clears the list.
	/// </summary>
	private List<string> pendingContexts;
	
	/// <summary>
	/// Set true by the aborted socket event when its second argument is empty or matches the
	/// player's current value; SetOnlineFlag clears it again.
	/// </summary>
	private bool onlineFlag;
	
	private bool resignPending;
	
	/// <summary>
	/// When not null, RegisterDevice encrypts this text with a key derived from the hour stamp plus
	/// the user key and sends the result as vxdff.
	/// </summary>
	private static string signingKey;
	
	public DFNetwork()
	{
		// playerId starts as an empty string, so BuildSignedRequest always has a string to sign
		// with even before LoadPlayerId runs.
		playerId = string.Empty;
		pendingContexts = new List<string>();
	}
	
	static DFNetwork()
	{
		// Mode values and default ports come from loaded integers. serverHost and checkCode start
		// empty, and baseHost stays null until LoadSettings applies a config.
		AUTO_RESIGN_IN = EmbeddedResourceLoader.bxn(145748) != 0;
		EXCEPTION_FORCE_RESET = EmbeddedResourceLoader.bxn(145744);
		EXCEPTION_YESNO_RESET = EmbeddedResourceLoader.bxn(145752);
		EXCEPTION_CB = EmbeddedResourceLoader.bxn(145756);
		basePort = EmbeddedResourceLoader.bxn(145760);
		gamePort = EmbeddedResourceLoader.bxn(145764);
		serverHost = string.Empty;
		serverPort = EmbeddedResourceLoader.bxn(145768);
		checkCode = string.Empty;
		serverHosts = new Dictionary<string, string>();
	}
	
	public static DFNetwork GetInstance()
	{
		return instance;
	}
	
	public virtual void Awake()
	{
		// Only the first instance survives. It is kept across scene loads and reads settings
		// immediately, so the URLs exist before any caller can reach it through GetInstance.
		if (instance == null)
		{
			instance = this;
			GameObject.DontDestroyOnLoad(((Component)(this)).gameObject);
			LoadSettings();
		}
		else
		{
			// A duplicate is disabled before being destroyed, so none of its methods run in the
			// meantime; the return skips building a handler map for it.
			Debug.LogWarning("Dungeon Finder Already Launched!!");
			((Behaviour)(this)).enabled = false;
			GameObject.Destroy(((Component)(this)).gameObject);
			return;
		}
		{
			// The three entries point at the routines that wrap SendRequestRoutine with their own
			// mode and a SessionStore. They are kept as callables keyed by action name.
			Dictionary<string, ICallable> dictionary = new Dictionary<string, ICallable>();
			dictionary.Add("get_session", new CompilerGenerated.bvr(this.HiveLoginRoutine));
			dictionary.Add("get_session_ko", new CompilerGenerated.bvr(this.RegisterDeviceRoutine));
			dictionary.Add("information", new CompilerGenerated.bvr(this.SyncProgressRoutine));
			requestHandlers = dictionary;
		}
	}
	
	public virtual void SetReady()
	{
		// Clears resetFlag so SendRequestRoutine sends again after a force_update reply, an
		// unrecovered error or DelayRoutine stopped it.
		this.resetFlag = false;
	}
	
	public virtual bool IsBusy()
	{
		// Lets callers avoid starting a second request while one is in flight; SendRequestRoutine
		// itself does not check this flag.
		return this.busy;
	}
	
	public virtual void OpenOverlay(string a)
	{
		// Shows a message whose single confirm callback, OnOverlayConfirmed, reloads the title
		// scene. Without an overlay object it loads SceneTitle straight away, after logging a
		// warning.
		this.busy = false;
		if (DFOverlay.GetInstance() != null)
		{
			DFOverlay.GetInstance().__naebd54197f941f2940dc67e5();
			DFOverlay.GetInstance().ShowMessage(a, new string[0], new CompilerGenerated.VoidCallback(this.OnOverlayConfirmed));
			DFOverlay.GetInstance().ApplyStartState();
		}
		else
		{
			Debug.LogWarning("global_notice_manager is null");
			Application.LoadLevel("SceneTitle");
		}
	}
	
	public virtual void StartDelayed(float a)
	{
		// Clears busy, then DelayRoutine sets resetFlag at once and after a seconds calls
		// OnOverlayConfirmed, which returns to the title scene.
		this.busy = false;
		Coroutine g = StartCoroutine(this.DelayRoutine(a));
	}
	
	public virtual void LoadPlayerId()
	{
		// An empty string is stored when no key has been saved yet.
		playerId = PlayerPrefs.GetString("userkey", string.Empty);
	}
	
	public virtual void ApplyConfig(Dictionary<string, object> a)
	{
		// Each key is applied only when present, so a partial block such as one holding only
		// "port" overrides just that one value.
		if (a.ContainsKey("host"))
		{
			baseHost = a["host"] as string;
		}
		if (a.ContainsKey("port"))
		{
			// UnboxInt32 expects a boxed integer; a JSON value of any other type makes it throw,
			// which aborts LoadSettings.
			basePort = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(a["port"]);
		}
		if (a.ContainsKey("game_port"))
		{
			gamePort = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(a["game_port"]);
		}
		if (a.ContainsKey("reader"))
		{
			serverHost = a["reader"] as string;
		}
		// The key name comes from a loaded string; its value becomes the socket server's port.
		if (a.ContainsKey(SecondaryResourceLoader.bxs(178476)))
		{
			serverPort = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(a[SecondaryResourceLoader.bxs(178476)]);
		}
		if (a.ContainsKey("ssl"))
		{
			logRequests = Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(a["ssl"]);
		}
		baseUrl = (logRequests ? "https://" : "http://") + baseHost + ":" + basePort;
		// Without ssl, the game URL's scheme text comes from a loaded string rather than the
		// literal used for the other two URLs.
		gameUrl = (logRequests ? "https://" : SecondaryResourceLoader.bxs(20163)) + baseHost + ":" + gamePort;
		serverUrl = (logRequests ? "https://" : "http://") + serverHost + ":" + serverPort;
	}
	
	public virtual void LoadSettings()
	{
		// Settings are layered in a fixed order: bundled asset, then an optional local file, then
		// per-server, per-country and per-version blocks. Each later ApplyConfig call overrides
		// the keys it contains.
		LoadPlayerId();
		Dictionary<string, object> dictionary = null;
		// dictionary was just set to null, so this test always passes and the bundled server_info
		// text asset is always read first.
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(dictionary, null))
		{
			TextAsset textAsset = UnityEngine.Resources.Load("server_info") as TextAsset;
			// A missing asset makes textAsset.text throw. JSON that is not an object leaves
			// dictionary null, and ApplyConfig then throws on ContainsKey.
			dictionary = JsonFx.Json.JsonReader.Deserialize(textAsset.text) as Dictionary<string, object>;
		}
		ApplyConfig(dictionary);
		// The file name is appended to the persistent data path without a separator character.
		string text2 = Application.persistentDataPath + "default.serverinfo";
		if (File.Exists(text2))
		{
			FileStream fileStream = new FileStream(text2, FileMode.Open, FileAccess.Read);
			StreamReader streamReader = new StreamReader(fileStream);
			string s = streamReader.ReadToEnd();
			streamReader.Close();
			fileStream.Close();
			// From here on, dictionary is the file's object, so the host_, country_ and version
			// blocks below are looked up in it instead of in the bundled asset.
			dictionary = JsonFx.Json.JsonReader.Deserialize(s) as Dictionary<string, object>;
			// Indexing "host" directly throws KeyNotFoundException if the file lacks that key, and
			// that stops the rest of the loading.
			Debug.LogWarning("Found default.serverinfo from " + (dictionary["host"] as string));
			ApplyConfig(dictionary);
		}
		// Every known server gets an entry: its own block's "host" when present, otherwise
		// baseHost as it stands after the top-level settings and before any server, country or
		// version block is applied.
		serverHosts.Clear();
		for (int num = 0; num < Language.AllServers.Length; num = (num + 1))
		{
			string key = Language.AllServers[num];
			if (dictionary.ContainsKey("host_" + key))
			{
				Dictionary<string, object> dictionary2 = dictionary["host_" + key] as Dictionary<string, object>;
				if (dictionary2.ContainsKey("host"))
				{
					serverHosts[key] = dictionary2["host"] as string;
				}
				else
				{
					serverHosts[key] = baseHost;
				}
			}
			else
			{
				serverHosts[key] = baseHost;
			}
		}
		// The current server's block is applied first, then the country block, then the block
		// named after the game version. A value set by a later block wins over an earlier one.
		string cb = Language.ServerName;
		if (dictionary.ContainsKey("host_" + cb))
		{
			Debug.Log("found specific server info for server: " + cb);
			ApplyConfig(dictionary["host_" + cb] as Dictionary<string, object>);
		}
		string country = Language.Country;
		// The country block is applied only when the country name differs from the current server
		// name.
		if (cb != country)
		{
			if (dictionary.ContainsKey("country_" + country))
			{
				Debug.Log("found specific server info for country: " + country);
				ApplyConfig(dictionary["country_" + country] as Dictionary<string, object>);
			}
		}
		if (dictionary.ContainsKey(GameVersion.Name))
		{
			Debug.Log("found specific server info for version: " + GameVersion.Name);
			ApplyConfig(dictionary[GameVersion.Name] as Dictionary<string, object>);
		}
		// This runs after every override. With equal ports the game URL then matches baseUrl
		// exactly, including its scheme text.
		if (basePort == gamePort)
		{
			gameUrl = baseUrl;
		}
		Debug.Log("server host final result: " + baseHost);
		// The top-level "ssl" value is read again last, so it decides logRequests even if a
		// server, country or version block set it. The URLs built earlier are not rebuilt here.
		if (dictionary.ContainsKey("ssl"))
		{
			logRequests = Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(dictionary["ssl"]);
		}
		Debug.Log("ssl on ? " + logRequests);
	}
	
	public virtual HTTP.Request BuildSignedRequest(Dictionary<string, object> a, bool b)
	{
		// Turns a payload into a POST whose body is the payload's JSON and whose hmac header is a
		// digest of that body plus a secret. The payload dictionary is modified in place.
		string text = playerId;
		// A secure_key entry replaces playerId as the signing secret and is removed, so it never
		// appears in the body.
		if (a.ContainsKey("secure_key"))
		{
			text = a["secure_key"] as string;
			a.Remove("secure_key");
		}
		string text2 = baseUrl;
		string text3 = gameUrl;
		// An override host key, whose name comes from a loaded string, retargets both URLs of this
		// one request to that host with the usual ports. It is then removed from the body.
		if (a.ContainsKey(SecondaryResourceLoader.bxs(178966)))
		{
			text2 = (logRequests ? "https://" : "http://") + (a[SecondaryResourceLoader.bxs(178966)] as string) + ":" + basePort;
			text3 = (logRequests ? "https://" : SecondaryResourceLoader.bxs(20163)) + (a[SecondaryResourceLoader.bxs(178966)] as string) + ":" + gamePort;
			a.Remove(SecondaryResourceLoader.bxs(178966));
		}
		// A caller-supplied date_ is kept. Otherwise the local time to the hour is written as a
		// ten-digit year, month, day and hour stamp.
		if (!a.ContainsKey("date_"))
		{
			a["date_"] = DateTime.Now.ToString("yyyyMMddHH");
		}
		// Set unconditionally, overwriting any value the caller put there.
		a["versionMain"] = GameVersion.Name;
		// Because the steps above change the caller's dictionary, a later resend of the same
		// dictionary goes out without secure_key and is therefore signed with playerId.
		string text5 = JsonFx.Json.JsonWriter.Serialize(a);
		if (logRequests)
		{
			Debug.Log(text5);
		}
		byte[] bytes = Encoding.UTF8.GetBytes(text5);
		// The path ends in the action name, so "action" must be present or the indexer throws. b
		// selects gameUrl over baseUrl when no override host was given.
		HTTP.Request request = new HTTP.Request("post", (b ? text3 : text2) + "/API/" + (a["action"] as string), bytes);
		request.headers.Set("Content-Type", "application/x-www-form-urlencoded");
		// The timeout value comes from a loaded integer.
		request.timeout = EmbeddedResourceLoader.bxn(145200);
		if (checkCode != string.Empty)
		{
			request.headers.Set("HTTP-REDIRECT-CHECK", checkCode);
		}
		SHA1CryptoServiceProvider sha1CryptoServiceProvider = new SHA1CryptoServiceProvider();
		// The body bytes enter the digest first. TransformBlock copies its input to the output
		// buffer, which here is the same array, so bytes keeps its contents.
		int num = sha1CryptoServiceProvider.TransformBlock(bytes, 0, bytes.Length, bytes, 0);
		// A loaded prefix followed by the secret is hashed last. The hmac header is the Base64 of
		// SHA-1 over body, prefix and secret in that order, 28 characters for the 20-byte digest.
		byte[] array = Encoding.UTF8.GetBytes(SecondaryResourceLoader.bxs(179058) + text);
		byte[] transformFinalBlock = sha1CryptoServiceProvider.TransformFinalBlock(array, 0, array.Length);
		string s = Convert.ToBase64String(sha1CryptoServiceProvider.Hash);
		request.headers.Set("hmac", s);
		return request;
	}
	
	/// <summary>
	/// Always targets baseUrl. SendRequestEnumerator uses this overload, so requests sent through
	/// it never use gameUrl.
	/// </summary>
	public virtual HTTP.Request BuildSignedRequest(Dictionary<string, object> a)
	{
		return BuildSignedRequest(a, false);
	}
	
	public virtual Coroutine HiveLogin(string a, string b, ICallable d)
	{
		// The login payload collects the user key, the identifiers from HiveBinder and the stored
		// language. It goes through HiveLoginRoutine, so a successful reply saves the returned
		// userkey and session.
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "get_session");
		dictionary.Add("userkey", a);
		dictionary.Add("myhiveid", b);
		dictionary.Add("gameid", HiveBinder.instance().gameid);
		dictionary.Add("session_token", HiveBinder.instance().session_token);
		dictionary.Add("did", HiveBinder.instance().did);
		dictionary.Add("hive_vid", HiveBinder.instance().hive_vid);
		dictionary.Add("hive_uid", HiveBinder.instance().hive_uid);
		dictionary.Add("device_info", HiveBinder.instance().device_info);
		dictionary.Add("userlang", PlayerPrefs.GetString("userlang", Language.Current));
		dictionary.Add("not_member", HiveBinder.is_test());
		dictionary.Add("market_url", "http://play.google.com/store/apps/details?id=net.ixdavel.dungeonfinder");
		// secure_key is present, so BuildSignedRequest signs with this value instead of the stored
		// playerId and then strips it from the body.
		dictionary.Add("secure_key", string.Empty);
		return StartCoroutine(this.HiveLoginRoutine(dictionary, d));
	}
	
	public virtual Coroutine RegisterDevice(string a, bool b, ICallable d)
	{
		// Device registration sends device identifiers and, when they can be read, the time zone
		// and country. The reply is handled like a login, with EXCEPTION_CB mode and a
		// SessionStore for "userkey".
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "get_session_ko");
		dictionary.Add("userkey", a);
		dictionary.Add("userlang", LocaleSettings.ens().eng);
		dictionary.Add("hive_vid", HiveBinder.instance().hive_vid);
		dictionary.Add("hive_uid", HiveBinder.instance().hive_uid);
		dictionary.Add("did", HiveBinder.instance().did);
		dictionary.Add("device_info", HiveBinder.instance().device_info);
		dictionary.Add("mac_address", HiveBinder.instance().mac_address);
		dictionary.Add("not_member", b);
		dictionary.Add("market_url", "http://play.google.com/store/apps/details?id=net.ixdavel.dungeonfinder");
		dictionary.Add("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier);
		// Time zone and country lookups are best effort: any exception is swallowed and the
		// request goes out without those fields. The setCountryCode call is skipped when
		// getCountry throws.
		try
		{
			TimeZone currentTimeZone = TimeZone.CurrentTimeZone;
			DateTime now = DateTime.Now;
			TimeSpan utcOffset = currentTimeZone.GetUtcOffset(now);
			// Only the whole hours of the UTC offset are sent, so +05:30 gives 5 and -03:30 gives
			// -3.
			dictionary.Add("tz", utcOffset.Hours);
			string text = new AppInfoBridge().getCountry();
			dictionary.Add("countrycode", text);
			MAT.setCountryCode(text);
		}
		catch (System.Exception)
		{
		}
		// One hour stamp is taken here and used both inside the encrypted value and as date_, so
		// the two always agree.
		DateTime now2 = DateTime.Now;
		string text2 = now2.ToString("yyyyMMddHH");
		try
		{
			// EncryptAes needs the stamp plus the user key to reach 32 UTF-8 bytes. The stamp
			// supplies 10, so a user key under 22 bytes makes it throw; the error is logged and
			// vxdff is left out.
			if (signingKey != (string)null)
			{
				dictionary.Add("vxdff", EncryptAes(signingKey, text2 + a));
			}
		}
		catch (System.Exception ex3)
		{
			Debug.LogError(ex3);
		}
		// Setting date_ to the same stamp keeps BuildSignedRequest from writing a different hour
		// into the body.
		dictionary["date_"] = text2;
		return StartCoroutine(RegisterDeviceRoutine(dictionary, d));
	}
	
	public virtual Coroutine SyncProgress(ICallable a)
	{
		// Reports the locally stored notification counters and per-language values to the server.
		// After a change of server, the stored values are all reset to zero first.
		string @string = PlayerPrefs.GetString("postfetchmark_v5", string.Empty);
		int num = default(int);
		// The stored mark is the baseUrl that SessionStore saved after the last successful sync. A
		// different value, including an empty one on first run, zeroes every counter below before
		// they are read.
		if (@string != baseUrl)
		{
			Debug.LogWarning("reset metadata \n" + @string + "  ->  " + gameUrl);
			PlayerPrefs.SetInt("user.may.not.resign", 0);
			PlayerPrefs.SetInt("fascinate_over_reward", 0);
			PlayerPrefs.SetInt("LATEST_LZW_TIME_FOTC", 0);
			PlayerPrefs.SetInt("LATEST_LZW_TIME", 0);
			PlayerPrefs.SetInt("withdrawal.ads", 0);
			PlayerPrefs.SetInt("LATEST_LZW_TIME14", 0);
			PlayerPrefs.SetInt("inventory.https", 0);
			PlayerPrefs.SetInt("user.did", 0);
			PlayerPrefs.SetInt("user.must.not.see.the.npc.help.bg", 0);
			PlayerPrefs.SetInt("1th.package.linear", 0);
			PlayerPrefs.SetInt("user.must.not.see.the.adventurer.guide.pc.page", 0);
			PlayerPrefs.SetInt("default.RI.number", 0);
			PlayerPrefs.SetInt("default.MAT.integer.value", 0);
			PlayerPrefs.SetInt("metadata.must.not.use.guildname", 0);
			PlayerPrefs.SetInt("GO_TO_THE_COOL_GUILD", 0);
			PlayerPrefs.SetInt("user.may.not.resign.2", 0);
			PlayerPrefs.SetInt("user.must.not.see.the.limit.event.page", 0);
			PlayerPrefs.SetInt("LatestCalendarPushTime", 0);
			PlayerPrefs.SetInt("GO_TO_THE_STICKY_CHIESEBURGER", 0);
			PlayerPrefs.SetInt("metadata.check.if.in.range.four.hours.of.AM.three.thirty", 0);
			PlayerPrefs.SetInt("default.RI.score.amount", 0);
			PlayerPrefs.SetInt("from.kakao.friend", 0);
			PlayerPrefs.SetInt("GO.THE.SAND.HAND", 0);
			PlayerPrefs.SetInt("interval.for.loading.public.rating.ranking", 0);
			PlayerPrefs.SetInt("metadata.must.not.show.the.rating.page.again", 0);
			PlayerPrefs.SetInt("do.not.explain.the.rating.content", 0);
			PlayerPrefs.SetInt("recommended.user", 0);
			PlayerPrefs.SetInt("reset.timetable", 0);
			PlayerPrefs.SetInt("metadata.sort.type", 0);
			PlayerPrefs.SetInt("UNIDENTIFIED.ENTITY.just.captured.by.DF.player", 0);
			PlayerPrefs.SetInt("metadata.previously.logged.cookie", 0);
			// Two prefs are reset per language: the language code with "el" appended, and the
			// loaded prefix plus the code with "el" appended.
			for (num = 0; num < Language.AllLangs.Length; num = (num + 1))
			{
				PlayerPrefs.SetInt(Language.AllLangs[num] + "el", 0);
				PlayerPrefs.SetInt(SecondaryResourceLoader.bxs(180731) + Language.AllLangs[num] + "el", 0);
			}
		}
		// Each counter read below matches one zeroed above, so right after a server change every
		// field is sent as 0.
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "information");
		dictionary.Add("secure_key", string.Empty);
		dictionary.Add("push_trigger_number", PlayerPrefs.GetInt("user.may.not.resign", 0));
		dictionary.Add("push_dungeon_number", PlayerPrefs.GetInt("fascinate_over_reward", 0));
		dictionary.Add("push_full_deck", PlayerPrefs.GetInt("LATEST_LZW_TIME_FOTC", 0));
		dictionary.Add("push_draw", PlayerPrefs.GetInt("LATEST_LZW_TIME", 0));
		dictionary.Add("push_roulette_continued_login", PlayerPrefs.GetInt("withdrawal.ads", 0));
		dictionary.Add("push_destination", PlayerPrefs.GetInt("LATEST_LZW_TIME14", 0));
		dictionary.Add("push_hint", PlayerPrefs.GetInt("inventory.https", 0));
		dictionary.Add("push_char_homecoming", PlayerPrefs.GetInt("user.did", 0));
		dictionary.Add("push_char_homecoming_end", PlayerPrefs.GetInt("user.must.not.see.the.npc.help.bg", 0));
		dictionary.Add("event_disappearance", PlayerPrefs.GetInt("1th.package.linear", 0));
		dictionary.Add("event_start", PlayerPrefs.GetInt("user.must.not.see.the.adventurer.guide.pc.page", 0));
		dictionary.Add("event_soon_disappear", PlayerPrefs.GetInt("default.RI.number", 0));
		dictionary.Add("choice", PlayerPrefs.GetInt("default.MAT.integer.value", 0));
		dictionary.Add("cave_user_not_visit", PlayerPrefs.GetInt("metadata.must.not.use.guildname", 0));
		dictionary.Add("push_number", PlayerPrefs.GetInt("GO_TO_THE_COOL_GUILD", 0));
		dictionary.Add("push_passive_pvp_top_score", PlayerPrefs.GetInt("user.may.not.resign.2", 0));
		dictionary.Add("push_relations_free_time", PlayerPrefs.GetInt("user.must.not.see.the.limit.event.page", 0));
		dictionary.Add("push_guildprofile_number", PlayerPrefs.GetInt("GO_TO_THE_STICKY_CHIESEBURGER", 0));
		dictionary.Add("push_cave_user_not_visit", PlayerPrefs.GetInt("metadata.check.if.in.range.four.hours.of.AM.three.thirty", 0));
		dictionary.Add("push_pvp_passive", PlayerPrefs.GetInt("default.RI.score.amount", 0));
		dictionary.Add("push_farming_point", PlayerPrefs.GetInt("LatestCalendarPushTime", 0));
		dictionary.Add("push_raid_before_invade", PlayerPrefs.GetInt("from.kakao.friend", 0));
		dictionary.Add("push_guante_refill", PlayerPrefs.GetInt("GO.THE.SAND.HAND", 0));
		dictionary.Add("push_farming_reward", PlayerPrefs.GetInt("interval.for.loading.public.rating.ranking", 0));
		dictionary.Add("push_new_msg", PlayerPrefs.GetInt("metadata.must.not.show.the.rating.page.again", 0));
		dictionary.Add("push_hell_point", PlayerPrefs.GetInt("do.not.explain.the.rating.content", 0));
		dictionary.Add("push_pvp_rank", PlayerPrefs.GetInt("recommended.user", 0));
		dictionary.Add("push_pvp_nick", PlayerPrefs.GetInt("reset.timetable", 0));
		dictionary.Add("push_pvp_cound_down", PlayerPrefs.GetInt("metadata.sort.type", 0));
		dictionary.Add("server_info", PlayerPrefs.GetInt("UNIDENTIFIED.ENTITY.just.captured.by.DF.player", 0));
		dictionary.Add("push_pvp_reward_1st_rank", PlayerPrefs.GetInt("metadata.previously.logged.cookie", 0));
		// Per language, two fields are added. One is named by the language code itself and the
		// other by the loaded prefix plus the code, each holding the pref stored under that name
		// with "el" appended.
		for (num = 0; num < Language.AllLangs.Length; num = (num + 1))
		{
			dictionary.Add(Language.AllLangs[num], PlayerPrefs.GetInt(Language.AllLangs[num] + "el", 0));
			dictionary.Add(SecondaryResourceLoader.bxs(180731) + Language.AllLangs[num], PlayerPrefs.GetInt(SecondaryResourceLoader.bxs(180731) + Language.AllLangs[num] + "el", 0));
		}
		// Always 1. It goes to SyncProgressRoutine, which uses EXCEPTION_YESNO_RESET mode and
		// saves the sync mark on a 200 reply.
		dictionary.Add("push_connect_check", 1);
		return StartCoroutine(SyncProgressRoutine(dictionary, a));
	}
	
	public virtual Coroutine RequestByIdCoroutine(int a, ICallable b)
	{
		// Like the builders that follow, this one fills a fresh payload whose "action" names the
		// API path and starts SendRequestRoutine. The int argument is the mode checked against
		// EXCEPTION_CB and EXCEPTION_YESNO_RESET, and the callable later receives error, status
		// and parsed data.
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "hiveListEvent");
		return StartCoroutine(SendRequestRoutine(dictionary, a, b));
	}
	
	public virtual Coroutine RequestByIdPairCoroutine(int a, int b, ICallable d)
	{
		// a goes into membershipstate; b is the mode, not part of the payload.
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "login_page");
		dictionary.Add("membershipstate", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestByIndexCoroutine(int a, ICallable b)
	{
		// Sends the same payload as RequestStatusCoroutine.
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "clientLoginEvent");
		return StartCoroutine(SendRequestRoutine(dictionary, a, b));
	}
	
	public virtual Coroutine RequestByIndexPairCoroutine(int a, int b, ICallable d)
	{
		// Shares the loginNewsIndex action with RequestByNameCoroutine, which sends a codekey
		// instead of membershipstate.
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "loginNewsIndex");
		dictionary.Add("membershipstate", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestByNameCoroutine(string a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "loginNewsIndex");
		dictionary.Add("codekey", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestRankCoroutine(int a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "clientLoginNews");
		dictionary.Add("membershipstate", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestScoreCoroutine(int a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "clientLoginFirst");
		dictionary.Add("membershipstate", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestLevelCoroutine(int a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "clientCheckUser");
		dictionary.Add("membershipstate", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestStatusCoroutine(int a, ICallable b)
	{
		// Sends the same payload as RequestByIndexCoroutine.
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "clientLoginEvent");
		return StartCoroutine(SendRequestRoutine(dictionary, a, b));
	}
	
	public virtual Coroutine RequestNameCoroutine(string a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "loginClearPop");
		dictionary.Add("codekey", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestClearNamedCoroutine(string a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "loginClearNews");
		dictionary.Add("codekey", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestListCoroutine(int a, ICallable b)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "clientCheckNotice");
		return StartCoroutine(SendRequestRoutine(dictionary, a, b));
	}
	
	public virtual Coroutine RequestDetailCoroutine(int a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "memberNoticeIndex");
		dictionary.Add("page", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestDefaultDetailCoroutine(int a, ICallable b)
	{
		// page is the string "hot" here, while RequestDetailCoroutine sends an integer page under
		// the same key.
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "memberNoticeIndex");
		dictionary.Add("page", "hot");
		return StartCoroutine(SendRequestRoutine(dictionary, a, b));
	}
	
	public virtual Coroutine RequestParamIdsCoroutine(int[] a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "updateNetMasterMetricScale");
		dictionary.Add("param", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestIdListsCoroutine(List<int[]> a, int b, ICallable d)
	{
		// Same action as RequestParamIdsCoroutine, but param holds a list of int arrays instead of
		// one array.
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "updateNetMasterMetricScale");
		dictionary.Add("param", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestIdsWithCountCoroutine(int a, int[] b, int d, ICallable g)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "masterMetricComplete");
		dictionary.Add("metricId", a);
		dictionary.Add("param", b);
		return StartCoroutine(SendRequestRoutine(dictionary, d, g));
	}
	
	public virtual Coroutine RequestCountedIdsCoroutine(int[] a, int b, int d, ICallable g)
	{
		// Same action as RequestIdsWithCountCoroutine. The int b goes under
		// vipCreditPurchaseResult and no metricId is sent.
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "masterMetricComplete");
		dictionary.Add("vipCreditPurchaseResult", b);
		dictionary.Add("param", a);
		return StartCoroutine(SendRequestRoutine(dictionary, d, g));
	}
	
	public virtual Coroutine RequestItemIdsCoroutine(int[] a, int b, ICallable d)
	{
		// The int array is sent under the key metricId.
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "getNetMasterMetricReward");
		dictionary.Add("metricId", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestContentCoroutine(int a, int b, int d, ICallable g)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "userFeedback");
		dictionary.Add("content", a);
		dictionary.Add("userlang", b);
		return StartCoroutine(SendRequestRoutine(dictionary, d, g));
	}
	
	public virtual Coroutine RequestTaggedCoroutine(int a, int b, string d, int g, ICallable i)
	{
		// Same action as RequestContentCoroutine with an extra partner field.
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "userFeedback");
		dictionary.Add("content", a);
		dictionary.Add("userlang", b);
		dictionary.Add("partner", d);
		return StartCoroutine(SendRequestRoutine(dictionary, g, i));
	}
	
	public virtual Coroutine RequestSingleCoroutine(int a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "getUserFeedbackContent");
		dictionary.Add("userlang", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestFlaggedCoroutine(int a, int b, bool d, bool g, bool i, int r, ICallable w)
	{
		// The parameters are not stored in order: g goes to Animation_ratio and i goes to
		// isFriend.
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "calculateBattle");
		dictionary.Add("did", a);
		dictionary.Add("membershipstate", b);
		dictionary.Add("isRevenge", d);
		dictionary.Add("isFriend", i);
		dictionary.Add("Animation_ratio", g);
		return StartCoroutine(SendRequestRoutine(dictionary, r, w));
	}
	
	public virtual Coroutine RequestFlaggedCountCoroutine(int a, int b, int d, bool g, bool i, int r, ICallable w)
	{
		// getHMMPA2DBackgroundJson is always sent as true.
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "avoidBattle");
		dictionary.Add("did", a);
		dictionary.Add("defendeeDeckIdx", b);
		dictionary.Add("attackerDeckIdx", d);
		dictionary.Add("isRevenge", g);
		dictionary.Add("isFriend", i);
		dictionary.Add("getHMMPA2DBackgroundJson", true);
		return StartCoroutine(SendRequestRoutine(dictionary, r, w));
	}
	
	public virtual Coroutine RequestTargetNameCoroutine(string a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "increaseAvoidingCnt");
		dictionary.Add("challengeeId", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestNamedFlaggedCoroutine(string a, int b, bool d, bool g, int i, int r, ICallable w)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "avoidBattle");
		dictionary.Add("challengeeId", a);
		dictionary.Add("did", b);
		dictionary.Add("isFriend", d);
		dictionary.Add("getAutoBattleFlag", g);
		dictionary.Add("defendeeDeckIdx", i);
		// codekey carries the stats report encrypted with a key taken from challengeeId. When the
		// id is under 32 UTF-8 bytes, EncryptAes throws, the catch logs the error, and the request
		// is sent without codekey.
		try
		{
			string text = DFDungeonMaster.fgf().BuildStatsReport();
			dictionary.Add("codekey", EncryptAes(text, a));
		}
		catch (System.Exception ex)
		{
			Debug.LogError(ex);
		}
		return StartCoroutine(SendRequestRoutine(dictionary, r, w));
	}
	
	public virtual Coroutine RequestNamedCountCoroutine(string a, int b, int d, int g, ICallable i)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "avoidBattle");
		dictionary.Add("challengeeId", a);
		dictionary.Add("did", b);
		dictionary.Add("getMasterMetricScaleJson", true);
		dictionary.Add("defendeeDeckIdx", d);
		// Same encrypted codekey step as RequestNamedFlaggedCoroutine; a failure only drops the
		// field.
		try
		{
			string text = DFDungeonMaster.fgf().BuildStatsReport();
			dictionary.Add("codekey", EncryptAes(text, a));
		}
		catch (System.Exception ex)
		{
			Debug.LogError(ex);
		}
		return StartCoroutine(SendRequestRoutine(dictionary, g, i));
	}
	
	public virtual Coroutine RequestOpenCoroutine(int a, ICallable b)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "tutorialBattleOpen");
		return StartCoroutine(SendRequestRoutine(dictionary, a, b));
	}
	
	public virtual Coroutine RequestPendingCoroutine(int a, ICallable b)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "tutorialBattleClear");
		return StartCoroutine(SendRequestRoutine(dictionary, a, b));
	}
	
	public virtual Coroutine RequestBulkCoroutine(string a, int b, int d, int g, int i, int r, ICallable w)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "avoidBattleResult");
		dictionary.Add("challengeeId", a);
		dictionary.Add("getMasterMetricScaleJson", b);
		dictionary.Add("defendeeDeckIdx", d);
		dictionary.Add("isWin", g);
		dictionary.Add("replayData", i);
		// Same encrypted codekey step keyed by challengeeId; the request is sent with or without
		// it.
		try
		{
			string text = DFDungeonMaster.fgf().BuildStatsReport();
			dictionary.Add("codekey", EncryptAes(text, a));
		}
		catch (System.Exception ex)
		{
			Debug.LogError(ex);
		}
		return StartCoroutine(SendRequestRoutine(dictionary, r, w));
	}
	
	public virtual Coroutine RequestPushCodeCoroutine(string a, int b, ICallable d)
	{
		// RequestSlotStatusCoroutine sends the same action without push_code.
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "get_my_data");
		dictionary.Add("push_code", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestCodeStatusCoroutine(string a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "get_my_data_text");
		dictionary.Add("push_code", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestUrlCoroutine(string a, int b, string d, int g, ICallable i)
	{
		// The callback is wrapped by ConfirmHandler, which records the message through
		// PlayerProgress once a result arrives and then calls the caller's callable. codekey and
		// checkCharFavoriteList false are added only when d is not null.
		DFNetwork.ConfirmArgs confirmArgs = new DFNetwork.ConfirmArgs();
		confirmArgs.Message = a;
		confirmArgs.Callback = i;
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "req_character_favorite");
		dictionary.Add("choice", b);
		dictionary.Add("msg", confirmArgs.Message);
		if (d != (string)null)
		{
			dictionary.Add("codekey", d);
			dictionary.Add("checkCharFavoriteList", false);
		}
		return StartCoroutine(SendRequestRoutine(dictionary, g, new CompilerGenerated.ErrorCallback(new DFNetwork.ConfirmHandler(confirmArgs).HandleConfirmResult)));
	}
	
	public virtual Coroutine RequestFileCoroutine(string a, string b, int d, ICallable g)
	{
		// The callback is wrapped by ResultHandler, which records the character key through
		// PlayerProgress once a result arrives. codekey and checkCharFavoriteList false are added
		// only when b is not null.
		DFNetwork.ResultArgs resultArgs = new DFNetwork.ResultArgs();
		resultArgs.Key = a;
		resultArgs.Callback = g;
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "OpenProfilePopUp");
		dictionary.Add("character", resultArgs.Key);
		if (b != (string)null)
		{
			dictionary.Add("codekey", b);
			dictionary.Add("checkCharFavoriteList", false);
		}
		return StartCoroutine(SendRequestRoutine(dictionary, d, new CompilerGenerated.ErrorCallback(new DFNetwork.ResultHandler(resultArgs).HandleResultCallback)));
	}
	
	public virtual Coroutine RequestPageCoroutine(int a, int b, int d, ICallable g)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "persist_favorite");
		dictionary.Add("favorite", a);
		dictionary.Add("devildom", b);
		return StartCoroutine(SendRequestRoutine(dictionary, d, g));
	}
	
	public virtual Coroutine RequestPageSizeCoroutine(int a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "turn_on_battle");
		dictionary.Add("myhiveid", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestSlotCoroutine(int a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "turn_off_battle");
		dictionary.Add("myhiveid", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestSlotPairCoroutine(int a, int b, int d, ICallable g)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "partner_summon");
		dictionary.Add("content", a);
		dictionary.Add("min_level", b);
		return StartCoroutine(SendRequestRoutine(dictionary, d, g));
	}
	
	public virtual Coroutine RequestSlotCountCoroutine(int a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "invitationMessage");
		dictionary.Add("recvId", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestSlotStatusCoroutine(int a, ICallable b)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "get_my_data");
		return StartCoroutine(SendRequestRoutine(dictionary, a, b));
	}
	
	public virtual Coroutine RequestModifyCoroutine(Dictionary<string, object> a, int b, ICallable d)
	{
		// Adds action to the caller's own dictionary. Passing one that already has "action", or
		// reusing it, makes Add throw ArgumentException.
		a.Add("action", "modify");
		return StartCoroutine(SendRequestRoutine(a, b, d));
	}
	
	public virtual Coroutine RequestLabelCoroutine(string a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "reqPatchVersionIndex");
		dictionary.Add("virtualhost", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestKeyValueCoroutine(string a, string b, int d, ICallable g)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "get_pc_contents");
		dictionary.Add("partner", a);
		dictionary.Add("lang", b);
		return StartCoroutine(SendRequestRoutine(dictionary, d, g));
	}
	
	public virtual Coroutine RequestBatchCoroutine(int a, ICallable b)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "store_check");
		return StartCoroutine(SendRequestRoutine(dictionary, a, b));
	}
	
	public virtual Coroutine RequestGroupCoroutine(int a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "hiveShowMsg");
		dictionary.Add("id", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestOwnerCoroutine(int a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "channel_enter");
		dictionary.Add("content", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestItemCoroutine(string a, int b, int d, ICallable g)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "pc_item_purchase");
		dictionary.Add("partner", a);
		dictionary.Add("choice", b);
		return StartCoroutine(SendRequestRoutine(dictionary, d, g));
	}
	
	public virtual Coroutine RequestItemAltCoroutine(string a, int b, int d, ICallable g)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "item_purchase");
		dictionary.Add("partner", a);
		dictionary.Add("choice", b);
		return StartCoroutine(SendRequestRoutine(dictionary, d, g));
	}
	
	public virtual Coroutine RequestMoveCoroutine(int a, int b, int d, ICallable g)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "loadStoreData");
		dictionary.Add("country", a);
		dictionary.Add("lang", b);
		return StartCoroutine(SendRequestRoutine(dictionary, d, g));
	}
	
	public virtual Coroutine RequestMoveAltCoroutine(int a, int b, int d, ICallable g)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "loadMenuStoreData");
		dictionary.Add("country", a);
		dictionary.Add("lang", b);
		return StartCoroutine(SendRequestRoutine(dictionary, d, g));
	}
	
	public virtual Coroutine RequestMoveThirdCoroutine(int a, int b, int d, ICallable g)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "loadCharacterStoreData");
		dictionary.Add("country", a);
		dictionary.Add("lang", b);
		return StartCoroutine(SendRequestRoutine(dictionary, d, g));
	}
	
	public virtual Coroutine RequestMoveFourthCoroutine(int a, int b, int d, ICallable g)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "loadDevilDomStoreData");
		dictionary.Add("country", a);
		dictionary.Add("lang", b);
		return StartCoroutine(SendRequestRoutine(dictionary, d, g));
	}
	
	public virtual Coroutine RequestMoveFifthCoroutine(int a, int b, int d, ICallable g)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "loadKoreanStoreData");
		dictionary.Add("country", a);
		dictionary.Add("lang", b);
		return StartCoroutine(SendRequestRoutine(dictionary, d, g));
	}
	
	public virtual Coroutine RequestTargetCoroutine(int a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "upFortress");
		dictionary.Add("user_id", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestTargetStatusCoroutine(int a, ICallable b)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "unUpFortress");
		return StartCoroutine(SendRequestRoutine(dictionary, a, b));
	}
	
	public virtual Coroutine RequestVersionCoroutine(int a, string b, int d, ICallable g)
	{
		// Each DFF_RESIGNTION and getMyResignState builder with a category sets resignMode from
		// its own loaded constant before sending. Some builders take market_url from a loaded
		// string and others from a literal.
		resignMode = EmbeddedResourceLoader.bxn(145520);
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "DFF_RESIGNTION");
		dictionary.Add("id", a);
		dictionary.Add("category", b);
		dictionary.Add("Version", HiveBinder.instance().version);
		dictionary.Add("os_version", HiveBinder.instance().os_version);
		dictionary.Add("device_info", HiveBinder.instance().device_info);
		dictionary.Add("market_url", SecondaryResourceLoader.bxs(182896));
		return StartCoroutine(SendRequestRoutine(dictionary, d, g));
	}
	
	public virtual Coroutine RequestVersionDetailCoroutine(int a, string b, string d, int g, ICallable i)
	{
		resignMode = EmbeddedResourceLoader.bxn(145524);
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "DFF_RESIGNTION");
		dictionary.Add("id", a);
		dictionary.Add("category", b);
		dictionary.Add("recommender", d);
		dictionary.Add("Version", HiveBinder.instance().version);
		dictionary.Add("os_version", HiveBinder.instance().os_version);
		dictionary.Add("device_info", HiveBinder.instance().device_info);
		dictionary.Add("market_url", "http://play.google.com/store/apps/details?id=net.ixdavel.dungeonfinder");
		return StartCoroutine(SendRequestRoutine(dictionary, g, i));
	}
	
	public virtual Coroutine RequestDeviceCoroutine(string a, int b, ICallable d)
	{
		// Unlike the neighbouring resignation builders, this one leaves resignMode unchanged.
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "DFF_RESIGN_RECOMMENDER");
		dictionary.Add("reason", a);
		dictionary.Add("market_url", "http://play.google.com/store/apps/details?id=net.ixdavel.dungeonfinder");
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestDeviceVersionCoroutine(string a, string b, int d, ICallable g)
	{
		resignMode = EmbeddedResourceLoader.bxn(145528);
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "DFF_RESIGNTION");
		dictionary.Add("reason", a);
		dictionary.Add("category", b);
		dictionary.Add("Version", HiveBinder.instance().version);
		dictionary.Add("os_version", HiveBinder.instance().os_version);
		dictionary.Add("device_info", HiveBinder.instance().device_info);
		dictionary.Add("market_url", SecondaryResourceLoader.bxs(182896));
		return StartCoroutine(SendRequestRoutine(dictionary, d, g));
	}
	
	public virtual Coroutine RequestDeviceVersionDetailCoroutine(string a, string b, string d, int g, ICallable i)
	{
		resignMode = EmbeddedResourceLoader.bxn(145532);
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "DFF_RESIGNTION");
		dictionary.Add("reason", a);
		dictionary.Add("category", b);
		dictionary.Add("recommender", d);
		dictionary.Add("Version", HiveBinder.instance().version);
		dictionary.Add("os_version", HiveBinder.instance().os_version);
		dictionary.Add("device_info", HiveBinder.instance().device_info);
		dictionary.Add("market_url", "http://play.google.com/store/apps/details?id=net.ixdavel.dungeonfinder");
		return StartCoroutine(SendRequestRoutine(dictionary, g, i));
	}
	
	public virtual Coroutine RequestDeviceFlagCoroutine(string a, int b, ICallable d)
	{
		resignMode = EmbeddedResourceLoader.bxn(145536);
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "DFF_RESIGNTION");
		dictionary.Add("reason", a);
		dictionary.Add("recheck", false);
		dictionary.Add("market_url", "http://play.google.com/store/apps/details?id=net.ixdavel.dungeonfinder");
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestUserFlagCoroutine(int a, int b, ICallable d)
	{
		// Leaves resignMode unchanged; state2 is always false.
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "getMyResignState");
		dictionary.Add("state", a);
		dictionary.Add("state2", false);
		dictionary.Add("market_url", "http://play.google.com/store/apps/details?id=net.ixdavel.dungeonfinder");
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestUserVersionCoroutine(int a, string b, int d, ICallable g)
	{
		resignMode = EmbeddedResourceLoader.bxn(145548);
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "getMyResignState");
		dictionary.Add("state", a);
		dictionary.Add("state2", false);
		dictionary.Add("category", b);
		dictionary.Add("Version", HiveBinder.instance().version);
		dictionary.Add("os_version", HiveBinder.instance().os_version);
		dictionary.Add("device_info", HiveBinder.instance().device_info);
		dictionary.Add("market_url", SecondaryResourceLoader.bxs(182896));
		return StartCoroutine(SendRequestRoutine(dictionary, d, g));
	}
	
	public virtual Coroutine RequestUserVersionDetailCoroutine(int a, string b, string d, int g, ICallable i)
	{
		resignMode = EmbeddedResourceLoader.bxn(145556);
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "getMyResignState");
		dictionary.Add("state", a);
		dictionary.Add("state2", false);
		dictionary.Add("category", b);
		dictionary.Add("recommender", d);
		dictionary.Add("Version", HiveBinder.instance().version);
		dictionary.Add("os_version", HiveBinder.instance().os_version);
		dictionary.Add("device_info", HiveBinder.instance().device_info);
		dictionary.Add("market_url", "http://play.google.com/store/apps/details?id=net.ixdavel.dungeonfinder");
		return StartCoroutine(SendRequestRoutine(dictionary, g, i));
	}
	
	public virtual Coroutine RequestUserCountCoroutine(int a, int b, int d, ICallable g)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "resignReference");
		dictionary.Add("content", a);
		dictionary.Add("state", b);
		return StartCoroutine(SendRequestRoutine(dictionary, d, g));
	}
	
	public virtual Coroutine RequestUserIdsCoroutine(int[] a, int b, int d, ICallable g)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "resignReference");
		dictionary.Add("param", a);
		dictionary.Add("state", b);
		return StartCoroutine(SendRequestRoutine(dictionary, d, g));
	}
	
	public virtual Coroutine RequestUserNullCoroutine(int a, int b, ICallable d)
	{
		// state is sent as null here, whereas RequestUserCountCoroutine sends the caller's value.
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "resignReference");
		dictionary.Add("content", a);
		dictionary.Add("state", null);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestUserIdsNullCoroutine(int[] a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "resignReference");
		dictionary.Add("param", a);
		dictionary.Add("state", null);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestNamedPairCoroutine(string a, string b, int d, ICallable g)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "getResignReference");
		dictionary.Add("reason", a);
		dictionary.Add("category", b);
		return StartCoroutine(SendRequestRoutine(dictionary, d, g));
	}
	
	public virtual Coroutine RequestServerCoroutine(string a, string b, string d, int g, ICallable i)
	{
		// serverHosts[a] throws KeyNotFoundException for a server name LoadSettings did not list.
		// Otherwise the override host key sends this one request to that server's host, signed
		// with the empty secure_key.
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "forcibleUserEscape");
		dictionary.Add("secure_key", string.Empty);
		dictionary.Add(SecondaryResourceLoader.bxs(178966), serverHosts[a]);
		dictionary.Add("hive_vid", b);
		dictionary.Add("hive_uid", d);
		return StartCoroutine(SendRequestRoutine(dictionary, g, i));
	}
	
	public virtual Coroutine RequestKeyChangeCoroutine(string a, string b, int d, ICallable g)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "modifyUserKey");
		dictionary.Add("secure_key", string.Empty);
		dictionary.Add("hive_vid", a);
		dictionary.Add("newUserKey", b);
		return StartCoroutine(SendRequestRoutine(dictionary, d, g));
	}
	
	public virtual Coroutine RequestServerDetailCoroutine(string a, string b, string d, int g, ICallable i)
	{
		// Uses the same per-server routing as RequestServerCoroutine and also adds the session
		// fields read from HiveBinder.
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "dropUserData");
		dictionary.Add("secure_key", string.Empty);
		dictionary.Add(SecondaryResourceLoader.bxs(178966), serverHosts[a]);
		dictionary.Add("hive_vid", b);
		dictionary.Add("hive_uid", d);
		dictionary.Add("gameid", HiveBinder.instance().gameid);
		dictionary.Add("session_token", HiveBinder.instance().session_token);
		dictionary.Add("not_member", HiveBinder.is_test());
		dictionary.Add("market_url", "http://play.google.com/store/apps/details?id=net.ixdavel.dungeonfinder");
		return StartCoroutine(SendRequestRoutine(dictionary, g, i));
	}
	
	public virtual Coroutine RequestDefaultCoroutine(int a, ICallable b)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "misunderstand");
		return StartCoroutine(SendRequestRoutine(dictionary, a, b));
	}
	
	public virtual Coroutine RequestTypeCoroutine(string a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "loadParty");
		dictionary.Add("type", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestTypeInfoCoroutine(int a, ICallable b)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "loadPartyTeamInfo");
		return StartCoroutine(SendRequestRoutine(dictionary, a, b));
	}
	
	public virtual Coroutine RequestLookupCoroutine(string a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "saveParty");
		dictionary.Add("type", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestCountCoroutine(int a, ICallable b)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "savePartyTeamInfo");
		return StartCoroutine(SendRequestRoutine(dictionary, a, b));
	}
	
	public virtual Coroutine RequestResetCoroutine(int a, ICallable b)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "setPartyToOriginal");
		return StartCoroutine(SendRequestRoutine(dictionary, a, b));
	}
	
	public virtual Coroutine RequestNamesCoroutine(int a, string[] b, int d, int g, ICallable i)
	{
		// a goes into index, b into characters and d into cnt; g is the mode.
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "setParty");
		dictionary.Add("index", a);
		dictionary.Add("characters", b);
		dictionary.Add("cnt", d);
		return StartCoroutine(SendRequestRoutine(dictionary, g, i));
	}
	
	public virtual Coroutine RequestSecureCoroutine(string a, string b, string d, int g, int i, ICallable r)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "modify");
		dictionary.Add("challengeeId", a);
		dictionary.Add("color", b);
		dictionary.Add("portrait", d);
		dictionary.Add("profile", g);
		try
		{
			// Same encrypted codekey step keyed by challengeeId; a short id only drops the field.
			string text = DFDungeonMaster.fgf().BuildStatsReport();
			dictionary.Add("codekey", EncryptAes(text, a));
		}
		catch (System.Exception ex)
		{
			Debug.LogError(ex);
		}
		return StartCoroutine(SendRequestRoutine(dictionary, i, r));
	}
	
	public virtual Coroutine RequestSecureAltCoroutine(string a, string b, int d, int g, ICallable i)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "modrelic");
		dictionary.Add("character", a);
		dictionary.Add("color", b);
		dictionary.Add("cnt", d);
		return StartCoroutine(SendRequestRoutine(dictionary, g, i));
	}
	
	public virtual Coroutine RequestSecureNamedCoroutine(string a, string b, int d, int g, ICallable i)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "switch_character");
		dictionary.Add("challengeeId", a);
		dictionary.Add("portrait", b);
		try
		{
			// Same encrypted codekey step keyed by challengeeId.
			string text = DFDungeonMaster.fgf().BuildStatsReport();
			dictionary.Add("codekey", EncryptAes(text, a));
		}
		catch (System.Exception ex)
		{
			Debug.LogError(ex);
		}
		return StartCoroutine(SendRequestRoutine(dictionary, g, i));
	}
	
	public virtual Coroutine RequestIndexedCoroutine(string a, int b, int d, ICallable g)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "partner_premium");
		dictionary.Add("partner", a);
		dictionary.Add("membershipstate", b);
		return StartCoroutine(SendRequestRoutine(dictionary, d, g));
	}
	
	public virtual Coroutine RequestIndexedPairCoroutine(string a, int b, int d, int g, ICallable i)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "partner_view");
		dictionary.Add("partner", a);
		dictionary.Add("membershipstate", b);
		dictionary.Add("notUseToken", d);
		return StartCoroutine(SendRequestRoutine(dictionary, g, i));
	}
	
	public virtual Coroutine RequestIndexedListCoroutine(string a, int[] b, int d, ICallable g)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "partner_view");
		dictionary.Add("partner", a);
		dictionary.Add("myhiveid", b);
		return StartCoroutine(SendRequestRoutine(dictionary, d, g));
	}
	
	public virtual Coroutine RequestCountsCoroutine(Dictionary<string, int> a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "sendCharacterViewLog");
		dictionary.Add("partnerToUserIdMap", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestCountsAllCoroutine(int a, ICallable b)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "hello_push");
		return StartCoroutine(SendRequestRoutine(dictionary, a, b));
	}
	
	public virtual Coroutine RequestUserNameCoroutine(string a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "hiveAppEvent");
		dictionary.Add("userlang", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestUserTitleCoroutine(string a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "loginAppEvent");
		dictionary.Add("userkey", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestUserAllCoroutine(int a, ICallable b)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "fquest_demand_event");
		return StartCoroutine(SendRequestRoutine(dictionary, a, b));
	}
	
	public virtual Coroutine RequestUserAllFlagCoroutine(int a, ICallable b)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "fquest_demand_event");
		dictionary.Add("mainwindow", false);
		return StartCoroutine(SendRequestRoutine(dictionary, a, b));
	}
	
	public virtual Coroutine RequestUserStatusCoroutine(int a, ICallable b)
	{
		// Sends the same payload as RequestUserAltCoroutine.
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "fquest_pay_event");
		return StartCoroutine(SendRequestRoutine(dictionary, a, b));
	}
	
	public virtual Coroutine RequestUserPairCoroutine(string a, string b, int d, ICallable g)
	{
		// Three builders share boolShelf and differ only in the keys they send: go and partner
		// here, partner and alter next, code alone after that.
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "boolShelf");
		dictionary.Add("go", a);
		dictionary.Add("partner", b);
		return StartCoroutine(SendRequestRoutine(dictionary, d, g));
	}
	
	public virtual Coroutine RequestUserDataCoroutine(string a, Dictionary<string, object> b, int d, ICallable g)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "boolShelf");
		dictionary.Add("partner", a);
		dictionary.Add("alter", b);
		return StartCoroutine(SendRequestRoutine(dictionary, d, g));
	}
	
	public virtual Coroutine RequestUserKeyCoroutine(string a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "boolShelf");
		dictionary.Add("code", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestUserAltCoroutine(int a, ICallable b)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "fquest_pay_event");
		return StartCoroutine(SendRequestRoutine(dictionary, a, b));
	}
	
	public virtual Coroutine RequestNumberCoroutine(int a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "campaign_event");
		dictionary.Add("cnum", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestUserRefreshCoroutine(int a, ICallable b)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "exception");
		return StartCoroutine(SendRequestRoutine(dictionary, a, b));
	}
	
	public virtual Coroutine RequestOptionalNameCoroutine(string a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "deleteFriendChar");
		// targetClientUID is left out entirely for a null or empty a, rather than being sent as an
		// empty value.
		if (!string.IsNullOrEmpty(a))
		{
			dictionary.Add("targetClientUID", a);
		}
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestLocaleCoroutine(string a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "item_shot_calldown");
		dictionary.Add("validOpt", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestLocaleAllCoroutine(int a, ICallable b)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "getFriendPushInfo");
		return StartCoroutine(SendRequestRoutine(dictionary, a, b));
	}
	
	public virtual Coroutine RequestLocaleNameCoroutine(string a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "channel_list");
		dictionary.Add("codekey", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestLocaleOptionCoroutine(string a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "select_passive_option");
		dictionary.Add("codekey", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestLocaleTitleCoroutine(string a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "loadDoubleDungeonState");
		dictionary.Add("codekey", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestLocalePairCoroutine(string a, string b, int d, ICallable g)
	{
		// Same action as RequestLocaleTitleCoroutine with defendeeid added; the next builder adds
		// myhiveid instead.
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "loadDoubleDungeonState");
		dictionary.Add("codekey", a);
		dictionary.Add("defendeeid", b);
		return StartCoroutine(SendRequestRoutine(dictionary, d, g));
	}
	
	public virtual Coroutine RequestLocaleDetailCoroutine(string a, string b, int d, ICallable g)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "loadDoubleDungeonState");
		dictionary.Add("codekey", a);
		dictionary.Add("myhiveid", b);
		return StartCoroutine(SendRequestRoutine(dictionary, d, g));
	}
	
	public virtual Coroutine RequestLocaleCodeCoroutine(string a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "requestPopupAdvertiseCheck");
		dictionary.Add("codekey", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestLocaleDefaultCoroutine(int a, ICallable b)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "visitReward");
		return StartCoroutine(SendRequestRoutine(dictionary, a, b));
	}
	
	public virtual Coroutine RequestLocaleResetCoroutine(int a, ICallable b)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "getExceptionForceResetCount");
		return StartCoroutine(SendRequestRoutine(dictionary, a, b));
	}
	
	public virtual Coroutine RequestLevelIndexCoroutine(int a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "getMyArea");
		dictionary.Add("keyword", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestLevelStatusCoroutine(int a, ICallable b)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "get_explorer_order");
		return StartCoroutine(SendRequestRoutine(dictionary, a, b));
	}
	
	public virtual Coroutine RequestTimedCoroutine(string a, float b, int d, int g, int i, int r, ICallable w)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "set_explorer_order");
		dictionary.Add("explorer_id", a);
		dictionary.Add("explorer_energy", b);
		dictionary.Add("keyword", d);
		dictionary.Add("isWin", g);
		dictionary.Add("replayData", i);
		try
		{
			// Same encrypted codekey step, keyed here by explorer_id.
			string text = DFDungeonMaster.fgf().BuildStatsReport();
			dictionary.Add("codekey", EncryptAes(text, a));
		}
		catch (System.Exception ex)
		{
			Debug.LogError(ex);
		}
		return StartCoroutine(SendRequestRoutine(dictionary, r, w));
	}
	
	public virtual Coroutine RequestTimedStatusCoroutine(int a, ICallable b)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "get_world_channel_highlight");
		return StartCoroutine(SendRequestRoutine(dictionary, a, b));
	}
	
	public virtual Coroutine RequestTimedNamedCoroutine(string a, string b, string d, int g, ICallable i)
	{
		// Routed to the named server's host like RequestServerCoroutine. An unknown name throws
		// before anything is sent.
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "DFF_MEMBER_CHECK");
		dictionary.Add("secure_key", string.Empty);
		dictionary.Add(SecondaryResourceLoader.bxs(178966), serverHosts[a]);
		dictionary.Add("userkey", b);
		dictionary.Add("hive_vid", d);
		return StartCoroutine(SendRequestRoutine(dictionary, g, i));
	}
	
	public virtual Coroutine RequestTimedPairCoroutine(string a, string b, int d, ICallable g)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "DFF_MEMBER_CHECK");
		dictionary.Add("secure_key", string.Empty);
		dictionary.Add(SecondaryResourceLoader.bxs(178966), serverHosts[a]);
		dictionary.Add("hive_vid", b);
		return StartCoroutine(SendRequestRoutine(dictionary, d, g));
	}
	
	public virtual Coroutine RequestSessionCoroutine(int a, int b, string d, string g, string i, string r, ICallable w)
	{
		// The mode is fixed to EXCEPTION_CB, so an error report never raises an overlay or sets
		// resetFlag. login_fail is true when no user key has been stored yet.
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "DF_CLIENT_ERROR");
		dictionary.Add("error_code", a);
		dictionary.Add("error_type", b);
		dictionary.Add("timestamp", d);
		dictionary.Add("error_log", g);
		dictionary.Add("current_network", i);
		dictionary.Add("error_data", r);
		dictionary.Add("temp_user_key", PlayerPrefs.GetString("temp_userkey", string.Empty));
		dictionary.Add("login_fail", PlayerPrefs.GetString("userkey", string.Empty) == string.Empty);
		return StartCoroutine(SendRequestRoutine(dictionary, EXCEPTION_CB, w));
	}
	
	public virtual Coroutine RequestSessionStatusCoroutine(int a, ICallable b)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "memoryGold");
		return StartCoroutine(SendRequestRoutine(dictionary, a, b));
	}
	
	public virtual Coroutine RequestSessionCountCoroutine(int a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "setMemoryGold");
		dictionary.Add("value", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestSessionIdsCoroutine(int[] a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "setMemoryGold");
		dictionary.Add("param", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestSessionMapCoroutine(Dictionary<int, object> a, int b, int d, ICallable g)
	{
		// reqBackgroundInfo sends the int-keyed map under param and b under value2.
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "reqBackgroundInfo");
		dictionary.Add("param", a);
		dictionary.Add("value2", b);
		return StartCoroutine(SendRequestRoutine(dictionary, d, g));
	}
	
	public virtual Coroutine RequestSessionBatchCoroutine(string a, bool b, bool d, Dictionary<int, object> g, Dictionary<string, object>[] i, int r, ICallable w)
	{
		// Unlike the other builders, the encryption here is not inside a try. A challengeeId under
		// 32 UTF-8 bytes throws out of this method, and no request is started.
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "login");
		dictionary.Add("challengeeId", a);
		dictionary.Add("getAutoBattleFlag", b);
		dictionary.Add("mute_cutscene", d);
		dictionary.Add("page_contents", g);
		dictionary.Add("ds_list", i);
		string text = DFDungeonMaster.fgf().BuildStatsReport();
		dictionary.Add("codekey", EncryptAes(text, a));
		return StartCoroutine(SendRequestRoutine(dictionary, r, w));
	}
	
	public virtual string ResolveMessage(object a, Dictionary<string, object> b)
	{
		// Picks a display text for a result. The error object a is checked first and the reply b
		// second, and "no-code" is returned when neither yields one.
		Dictionary<string, object> dictionary = null;
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(a, null))
		{
			Type type = a.GetType();
			// Only string and int are returned directly; an int is converted to its text, so 404
			// gives "404".
			if (type == typeof(string) || type == typeof(int))
			{
				object value = a;
				if (!(a is string))
				{
					value = Boo.Lang.Runtime.RuntimeServices.Coerce(value, typeof(string));
				}
				return (string)value;
			}
			dictionary = a as Dictionary<string, object>;
			if (dictionary != null)
			{
				// Keys are tried in a fixed order: codekey, code, error, error_log. A matching key
				// whose value is not a string yields null rather than moving on to the next key.
				if (dictionary.ContainsKey("codekey"))
				{
					return dictionary["codekey"] as string;
				}
				if (dictionary.ContainsKey("code"))
				{
					return dictionary["code"] as string;
				}
				if (dictionary.ContainsKey("error"))
				{
					return dictionary["error"] as string;
				}
				if (dictionary.ContainsKey("error_log"))
				{
					return dictionary["error_log"] as string;
				}
			}
		}
		// b is searched the same way when a is null, is some other type, or held none of the keys.
		dictionary = b;
		if (dictionary != null)
		{
			if (dictionary.ContainsKey("codekey"))
			{
				return dictionary["codekey"] as string;
			}
			if (dictionary.ContainsKey("code"))
			{
				return dictionary["code"] as string;
			}
			if (dictionary.ContainsKey("error"))
			{
				return dictionary["error"] as string;
			}
			if (dictionary.ContainsKey("error_log"))
			{
				return dictionary["error_log"] as string;
			}
		}
		return "no-code";
	}
	
	public virtual string GetNullToken()
	{
		return null;
	}
	
	public virtual void SetMuted(bool a)
	{
		muted = a;
	}
	
	public virtual int GetRank()
	{
		return rank;
	}
	
	public virtual bool GetOnlineFlag()
	{
		return onlineFlag;
	}
	
	public virtual void SetOnlineFlag()
	{
		// Clears onlineFlag; OnServerStatus is the only place that sets it true.
		onlineFlag = false;
	}
	
	public virtual Coroutine RequestWithMessage(int a, string b, ICallable d)
	{
		// The context is stored before the socket wait, so SocketWaitRoutine emits it as soon as a
		// socket is ready or reused.
		currentContext = b;
		return StartCoroutine(SocketWaitRoutine(a, d));
	}
	
	public virtual Coroutine StartRetryCoroutine(int a)
	{
		// Ensures a socket exists and then emits connect with a as text; see RetryEnumerator.
		return StartCoroutine(RetryRoutine(a));
	}
	
	public virtual Coroutine StartWaitCoroutine(float a)
	{
		// After a seconds, WaitRoutine reconnects unless resetFlag or pauseState is set or a live
		// socket already exists.
		return StartCoroutine(WaitRoutine(a));
	}
	
	public virtual void SendSocketMessage(string a)
	{
		// The message is silently dropped when there is no socket or it is not ready.
		if ((bool)socket)
		{
			if (socket.Ready)
			{
				int g = socket.Send(a);
			}
		}
	}
	
	public virtual void EmitSocketEventA(string a)
	{
		// The argument is sent as one string array inside a one-element argument array. It is
		// dropped, not queued, when the socket is not ready.
		if ((bool)socket)
		{
			if (socket.Ready)
			{
				SocketIOConnection socketIOConnection = socket;
				string str = "invitation";
				object[] args = new object[1];
				object[] array = args;
				int index = 0;
				string[] array2 = new string[1];
				array2[0] = a;
				array[index] = array2;
				int g = socketIOConnection.Emit(str, args);
			}
		}
	}
	
	public virtual void EmitSocketEventB(string a)
	{
		if ((bool)socket)
		{
			if (socket.Ready)
			{
				SocketIOConnection socketIOConnection = socket;
				string str = "_invitation";
				object[] args = new object[1];
				object[] array = args;
				int index = 0;
				string[] array2 = new string[1];
				array2[0] = a;
				array[index] = array2;
				int g = socketIOConnection.Emit(str, args);
			}
		}
	}
	
	public virtual void EmitSocketEventC(string a)
	{
		// Unlike the other emitters, this one remembers the value and queues it when it cannot be
		// sent now.
		currentContext = a;
		if (currentContext == (string)null)
		{
			// A null argument means use the player's current value from PlayerProgress.
			currentContext = PlayerProgress.mbt().__n323b730f87b4e7cc0948351a();
		}
		if ((bool)socket)
		{
			if (socket.Ready)
			{
				SocketIOConnection socketIOConnection = socket;
				string str = "context";
				object[] args = new object[1];
				object[] array = args;
				int index = 0;
				string[] array2 = new string[1];
				array2[0] = currentContext;
				array[index] = array2;
				int fv = socketIOConnection.Emit(str, args);
			}
			else
			{
				// Queued contexts are flushed by SocketMessageHandler, which emits only the newest
				// one.
				pendingContexts.Add(currentContext);
			}
		}
		else
		{
			pendingContexts.Add(currentContext);
		}
	}
	
	public virtual void EmitSocketEventD(string a)
	{
		// Sends the connect event; RetryEnumerator uses it with a channel number as text. Dropped
		// when the socket is not ready.
		if ((bool)socket)
		{
			if (socket.Ready)
			{
				SocketIOConnection socketIOConnection = socket;
				string str = "connect";
				object[] args = new object[1];
				object[] array = args;
				int index = 0;
				string[] array2 = new string[1];
				array2[0] = a;
				array[index] = array2;
				int g = socketIOConnection.Emit(str, args);
			}
		}
	}
	
	public virtual void EmitSocketEventE(string a)
	{
		// Sends the _conmsg event; SendAnnouncement routes here. Dropped when the socket is not
		// ready.
		if ((bool)socket)
		{
			if (socket.Ready)
			{
				SocketIOConnection socketIOConnection = socket;
				string str = "_conmsg";
				object[] args = new object[1];
				object[] array = args;
				int index = 0;
				string[] array2 = new string[1];
				array2[0] = a;
				array[index] = array2;
				int g = socketIOConnection.Emit(str, args);
			}
		}
	}
	
	public virtual Dictionary<string, string> GetServerHosts()
	{
		// Returns the live dictionary, so changes made by a caller affect the per-server routing
		// used by the builders.
		return serverHosts;
	}
	
	public virtual string GetBaseHost()
	{
		return baseHost;
	}
	
	public virtual string GetServerHost()
	{
		return serverHost;
	}
	
	public virtual string EncryptAes(string a, string b)
	{
		// Encrypts a with AES in CBC mode with PKCS7 padding and returns Base64. Both key and IV
		// are derived from b, so the same a and b always give the same output.
		byte[] array = new byte[32];
		// The key is the first 32 UTF-8 bytes of b, and any later bytes are ignored. A b of fewer
		// than 32 bytes makes Array.Copy throw ArgumentException.
		Array.Copy(Encoding.UTF8.GetBytes(b), 0, array, 0, 32);
		byte[] array2 = new byte[16];
		// The IV is the first 16 bytes of a loaded prefix followed by b.
		Array.Copy(Encoding.UTF8.GetBytes(SecondaryResourceLoader.bxs(185266) + b), 0, array2, 0, 16);
		byte[] bytes = Encoding.UTF8.GetBytes(a);
		RijndaelManaged rijndaelManaged = new RijndaelManaged();
		// A 256-bit key selects AES-256; the 128-bit block size matches AES.
		rijndaelManaged.KeySize = 256;
		rijndaelManaged.BlockSize = 128;
		rijndaelManaged.Mode = CipherMode.CBC;
		rijndaelManaged.Padding = PaddingMode.PKCS7;
		ICryptoTransform cryptoTransform = rijndaelManaged.CreateEncryptor(array, array2);
		// PKCS7 always adds padding, so 20 plaintext bytes become 32 ciphertext bytes and 44
		// Base64 characters, and 16 bytes become 32 as well.
		byte[] array3 = cryptoTransform.TransformFinalBlock(bytes, 0, bytes.Length);
		return Convert.ToBase64String(array3);
	}
	
	public virtual string GetPlayerId()
	{
		return playerId;
	}
	
	public virtual void SetPlayerId(string a)
	{
		// Changes the signing secret for every later request that has no secure_key.
		playerId = a;
	}
	
	public virtual System.Collections.IEnumerator SendRequestRoutine(Dictionary<string, object> a, int b, ICallable d)
	{
		// The returned enumerator does nothing until Unity starts it as a coroutine.
		return new DFNetwork.SendRequestGenerator(a, b, d, this).GetEnumerator();
	}
	
	public virtual System.Collections.IEnumerator HiveLoginRoutine(Dictionary<string, object> a, ICallable b)
	{
		// EXCEPTION_CB mode plus a SessionStore for "userkey": a 200 reply with a string userkey
		// updates playerId, the session and PlayerPrefs before the caller's callable runs.
		return SendRequestRoutine(a, EXCEPTION_CB, new CompilerGenerated.ErrorCallback(new DFNetwork.SessionStore(this, "userkey", b).StoreResult));
	}
	
	public virtual System.Collections.IEnumerator RegisterDeviceRoutine(Dictionary<string, object> a, ICallable b)
	{
		// Same wiring as HiveLoginRoutine, so device registration also saves the returned userkey.
		return SendRequestRoutine(a, EXCEPTION_CB, new CompilerGenerated.ErrorCallback(new DFNetwork.SessionStore(this, "userkey", b).StoreResult));
	}
	
	public virtual System.Collections.IEnumerator SyncProgressRoutine(Dictionary<string, object> a, ICallable b)
	{
		// EXCEPTION_YESNO_RESET mode lets the user resend a failed sync. The SessionStore key
		// "postfetchmark_v5" makes a 200 reply save baseUrl as the sync mark checked by
		// SyncProgress.
		return SendRequestRoutine(a, EXCEPTION_YESNO_RESET, new CompilerGenerated.ErrorCallback(new DFNetwork.SessionStore(this, "postfetchmark_v5", b).StoreResult));
	}
	
	public virtual System.Collections.IEnumerator DelayRoutine(float a)
	{
		// Sets resetFlag at once and calls OnOverlayConfirmed after a seconds.
		return new DFNetwork.DelayGenerator(a, this).GetEnumerator();
	}
	
	public virtual System.Collections.IEnumerator SocketWaitRoutine(int a, ICallable b)
	{
		// Creates or reuses the socket, waiting up to a seconds for it to become usable.
		return new DFNetwork.SocketWaitGenerator(a, b, this).GetEnumerator();
	}
	
	public virtual System.Collections.IEnumerator RetryRoutine(int a)
	{
		// Makes sure a socket exists before emitting connect with the channel number.
		return new DFNetwork.RetryGenerator(a, this).GetEnumerator();
	}
	
	public virtual System.Collections.IEnumerator WaitRoutine(float a)
	{
		return new DFNetwork.WaitGenerator(a, this).GetEnumerator();
	}
	
	public virtual Coroutine RequestDonateCoroutine(int a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "guild_donate");
		dictionary.Add("amount", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestAcceptMemberCoroutine(string a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "guild_accept_member");
		dictionary.Add("targetClientUID", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestRejectMemberCoroutine(string a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "guild_reject_member");
		dictionary.Add("targetClientUID", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestCreateGuildCoroutine(string a, string b, int d, ICallable g)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "guild_create");
		dictionary.Add("name", a);
		dictionary.Add("join_type", b);
		return StartCoroutine(SendRequestRoutine(dictionary, d, g));
	}
	
	public virtual Coroutine RequestGuildBonusCoroutine(int a, ICallable b)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "guild_bonus");
		return StartCoroutine(SendRequestRoutine(dictionary, a, b));
	}
	
	public virtual Coroutine RequestRemoveHeroesCoroutine(int[] a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "sell_characters");
		dictionary.Add("param", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestContinue(string a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "continue_battle");
		dictionary.Add("codekey", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine RequestEventCoroutine(string a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "event_reward");
		dictionary.Add("type", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual Coroutine CoroutineNetworkRequestHandler(string a, int b, ICallable d)
	{
		// Only forwards to RequestEventCoroutine with the same arguments.
		return RequestEventCoroutine(a, b, d);
	}
	
	public virtual Coroutine __nf1260ec16554becc64eb1176(object a, object b, int d, ICallable g)
	{
		// base and material are objects and are serialized as given.
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "merge_character");
		dictionary.Add("base", a);
		dictionary.Add("material", b);
		return StartCoroutine(SendRequestRoutine(dictionary, d, g));
	}
	
	public virtual Coroutine __n465a2bc90d4b81f7bbea3071(int a, ICallable b)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "special_dungeon_info");
		return StartCoroutine(SendRequestRoutine(dictionary, a, b));
	}
	
	public virtual Coroutine __n5df7504bc193ee4c3deadede(object a, object b, int d, ICallable g)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "soul_move");
		dictionary.Add("character", a);
		dictionary.Add("soul", b);
		return StartCoroutine(SendRequestRoutine(dictionary, d, g));
	}
	
	public virtual Coroutine __n452ba1ddef80246c48be7690(string a, int b, ICallable d)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("action", "friend_invite");
		dictionary.Add("targetClientUID", a);
		return StartCoroutine(SendRequestRoutine(dictionary, b, d));
	}
	
	public virtual void SendAnnouncement(string a)
	{
		// Sent as the _conmsg socket event; nothing is sent when the socket is not ready.
		EmitSocketEventE(a);
	}
	
	public virtual void __n1d88e9361d2516fcec3294ae(string a)
	{
		SendAnnouncement(a);
	}
	
	internal void OnOverlayConfirmed()
	{
		// Calls the cleanup methods on the SpriteCache and DataManager instances and one
		// PlayerProgress method before loading SceneTitle. It is used for both the overlay confirm
		// and the delayed reset.
		SpriteCache.pub().__nc555eab45d08845ae9f10d45();
		DataManager.fej().__nc555eab45d08845ae9f10d45();
		PlayerProgress.mbt().__n01ba4719c80b6fe911b091a7();
		Application.LoadLevel("SceneTitle");
	}
	
	internal void OnOverlayClosed()
	{
		// Bound to both buttons of the maintenance popup. It closes the popup and opens the
		// maintenance overlay, whose confirm then returns to the title scene.
		DFOverlay.GetInstance().CloseConfirmPopup();
		OpenOverlay("ko.message.notice.maintenance");
	}
	
	internal void OnSocketConnect(SocketIOConnection a, SocketIOMessage b)
	{
	}
	
	internal void OnSocketDisconnect(SocketIOConnection a, SocketIOMessage b)
	{
	}
	
	internal void OnSocketReconnect(SocketIOConnection a, SocketIOMessage b)
	{
	}
	
	internal void OnSessionExpired(SocketIOConnection a, SocketIOMessage b)
	{
		// Handler for the exception socket event. It logs the message, and for a spine_uri_changed
		// action that matches the player's current value it clears two PlayerProgress values and
		// emits the context again.
		string a2 = "exception_data: ";
		string a3;
		if (b != null)
		{
			a3 = b.ToString();
		}
		else
		{
			a3 = string.Empty;
		}
		Debug.LogWarning(a2 + a3);
		try
		{
			// args must be an object array of at least three strings whose third is a JSON object.
			// A null message, fewer arguments or bad JSON throws and is logged below.
			string a4 = ((object[])(b.args))[0] as string;
			string b2 = ((object[])(b.args))[1] as string;
			string text2 = ((object[])(b.args))[2] as string;
			Dictionary<string, object> dictionary = JsonFx.Json.JsonReader.Deserialize(text2) as Dictionary<string, object>;
			string text3 = dictionary["action"] as string;
			if (text3 == "spine_uri_changed")
			{
				string uri = dictionary["codekey"] as string;
				// The two clearing calls run only when codekey equals the value PlayerProgress
				// reports. Emitting null then makes EmitSocketEventC read a fresh value from
				// PlayerProgress.
				if (PlayerProgress.mbt().__ndbc1b4c900ffe48d575b5da5() == uri)
				{
					Debug.LogWarning("----------------");
					PlayerProgress.mbt().__nde02a9e3b3e97b411fae5869((string)null);
					PlayerProgress.mbt().__n51b05cecae8a29507731d305((string)null);
					GetInstance().EmitSocketEventC((string)null);
				}
			}
		}
		catch (System.Exception ex2)
		{
			Debug.LogError(ex2);
		}
	}
	
	internal void OnNoticeReceived(SocketIOConnection a, SocketIOMessage b)
	{
		// Handler for the notice event; only the third argument is used, as the text for
		// DFNoticePanel.
		Debug.LogWarning("user endure exception_data: " + ((b == null) ? string.Empty : b.ToString()));
		try
		{
			string a2 = ((object[])(b.args))[0] as string;
			string b2 = ((object[])(b.args))[1] as string;
			string format = ((object[])(b.args))[2] as string;
			DFNoticePanel.GetInstance().ShowNotice(format);
		}
		catch (System.Exception ex)
		{
			Debug.LogError(ex);
		}
	}
	
	internal void OnServerStatus(SocketIOConnection a, SocketIOMessage b)
	{
		// Handler for the aborted event; only the second argument decides anything.
		string a2 = "aborted_data: ";
		string a3;
		if (b != null)
		{
			a3 = b.ToString();
		}
		else
		{
			a3 = string.Empty;
		}
		Debug.LogWarning(a2 + a3);
		try
		{
			string a4 = ((object[])(b.args))[0] as string;
			string b2 = ((object[])(b.args))[1] as string;
			string a5 = ((object[])(b.args))[2] as string;
			// A null or empty second argument, or one equal to the player's current PlayerProgress
			// value, sets onlineFlag. Any other value leaves it unchanged.
			if (b2 == (string)null || b2 == string.Empty)
			{
				onlineFlag = true;
			}
			else if (b2 == PlayerProgress.mbt().__ndbc1b4c900ffe48d575b5da5())
			{
				onlineFlag = true;
			}
		}
		catch (System.Exception ex)
		{
			Debug.LogError(ex);
		}
	}
	
	/// <summary>
	/// State of one request kept so it can be resent: payload, mode and callback, plus the URL from
	/// a force_update reply and the coroutine of a popup-started resend.
	/// </summary>
	[System.Serializable]
	internal sealed class OverlayArgs
	{
		internal string Url;
		
		internal Dictionary<string, object> Payload;
		
		internal int Mode;
		
		internal ICallable Callback;
		
		/// <summary>
		/// Set by OverlayStarter when the user chooses to resend. SendRequestEnumerator waits on
		/// this coroutine before finishing.
		/// </summary>
		internal Coroutine Retry;
	}
	
	/// <summary>
	/// Message and caller callback that ConfirmHandler needs after the reply.
	/// </summary>
	[System.Serializable]
	internal sealed class ConfirmArgs
	{
		internal string Message;
		
		internal ICallable Callback;
	}
	
	/// <summary>
	/// Character key and caller callback that ResultHandler needs after the reply.
	/// </summary>
	[System.Serializable]
	internal sealed class ResultArgs
	{
		internal string Key;
		
		internal ICallable Callback;
	}
	
	/// <summary>
	/// Reference box that lets a socket handler set a flag read by SocketWaitEnumerator's wait
	/// loop.
	/// </summary>
	[System.Serializable]
	internal sealed class FlagHolder
	{
		internal bool Flag;
	}
	
	/// <summary>
	/// Shared by all handlers of one socket. Target is the GameObject hosting the component,
	/// Enabled turns true after server_time, and Callback receives every forwarded event.
	/// </summary>
	[System.Serializable]
	internal sealed class ConnectionHolder
	{
		internal GameObject Target;
		
		internal bool Enabled;
		
		internal ICallable Callback;
	}
	
	/// <summary>
	/// Resend action for the EXCEPTION_YESNO_RESET popup.
	/// </summary>
	[System.Serializable]
	internal sealed class OverlayStarter
	{
		internal DFNetwork Network;
		
		internal DFNetwork.OverlayArgs Args;
		
		public OverlayStarter(DFNetwork a, DFNetwork.OverlayArgs b)
		{
			Network = a;
			Args = b;
		}
		
		public void StartPostRequest()
		{
			// Closes the popup and shows loading, then resends the same payload dictionary with
			// the same mode and callback. The new coroutine is kept in Retry so the original
			// enumerator can wait for it.
			DFOverlay.GetInstance().CloseConfirmPopup();
			DFOverlay.GetInstance().ShowLoading();
			// Overwrites the false value that RequestUrlCoroutine and RequestFileCoroutine add
			// when they send a codekey; other payloads gain the key as true.
			Args.Payload["checkCharFavoriteList"] = true;
			Args.Retry = Network.StartCoroutine(Network.SendRequestRoutine(Args.Payload, Args.Mode, Args.Callback));
		}
	}
	
	/// <summary>
	/// Final step for a reply that is not turned into an overlay: it either resends or passes the
	/// result on.
	/// </summary>
	[System.Serializable]
	internal sealed class OverlayCallback
	{
		internal DFNetwork Network;
		
		internal DFNetwork.OverlayArgs Args;
		
		public OverlayCallback(DFNetwork a, DFNetwork.OverlayArgs b)
		{
			Network = a;
			Args = b;
		}
		
		public void HandleOverlayResult(object a, int b, Dictionary<string, object> d)
		{
			// When the error is falsy and the status is -1, the payload is sent again with the
			// same mode and callback, and the caller is not called this time.
			if (!Boo.Lang.Runtime.RuntimeServices.ToBool(a))
			{
				if (b == -1)
				{
					if (Args.Payload != null)
					{
						if (Args.Payload.ContainsKey("codekey"))
						{
							// An existing codekey is replaced by a fresh GUID string before the
							// resend; a payload without codekey is resent unchanged.
							Args.Payload["codekey"] = System.Guid.NewGuid().ToString();
						}
					}
					Coroutine g = Network.StartCoroutine(Network.SendRequestRoutine(Args.Payload, Args.Mode, Args.Callback));
					return;
				}
			}
			// Every other case goes straight to the caller's callable as error, status and data.
			object obj = Args.Callback.Call(new object[3]
			{
				a,
				b,
				d
			});
		}
	}
	
	/// <summary>
	/// Button action for the force_update popup.
	/// </summary>
	[System.Serializable]
	internal sealed class UrlOpener
	{
		internal DFNetwork.OverlayArgs Args;
		
		public UrlOpener(DFNetwork.OverlayArgs a)
		{
			Args = a;
		}
		
		public void OpenUrlOrQuit()
		{
			// Opens the URL from the reply when it had one and quits the application otherwise.
			if (Args.Url != (string)null)
			{
				Application.OpenURL(Args.Url);
			}
			else
			{
				Application.Quit();
			}
		}
	}
	
	/// <summary>
	/// Wraps the RequestUrlCoroutine callback.
	/// </summary>
	[System.Serializable]
	internal sealed class ConfirmHandler
	{
		internal DFNetwork.ConfirmArgs Args;
		
		public ConfirmHandler(DFNetwork.ConfirmArgs a)
		{
			Args = a;
		}
		
		public void HandleConfirmResult(object a, int b, Dictionary<string, object> d)
		{
			// The message is recorded for every result except the one with a null error and status
			// -1; the caller's callable then runs in all cases.
			if (!(a == null && b == -1))
			{
				PlayerProgress.mbt().__nc04b5bb1a5b2eb3e9cd48054(Args.Message);
			}
			if (Args.Callback != null)
			{
				object obj = Args.Callback.Call(new object[3]
				{
					a,
					b,
					d
				});
			}
		}
	}
	
	/// <summary>
	/// Wraps the RequestFileCoroutine callback.
	/// </summary>
	[System.Serializable]
	internal sealed class ResultHandler
	{
		internal DFNetwork.ResultArgs Args;
		
		public ResultHandler(DFNetwork.ResultArgs a)
		{
			Args = a;
		}
		
		public void HandleResultCallback(object a, int b, Dictionary<string, object> d)
		{
			// The key is recorded when the error is truthy or the status is not -1. The caller's
			// callable runs afterwards whenever one was given.
			if (Boo.Lang.Runtime.RuntimeServices.ToBool(a) || b != -1)
			{
				PlayerProgress.mbt().__n75a11da44c802486bc6f6564(Args.Key);
			}
			if (Args.Callback != null)
			{
				object obj = Args.Callback.Call(new object[3]
				{
					a,
					b,
					d
				});
			}
		}
	}
	
	/// <summary>
	/// Registered for connect_failed. Setting the flag ends SocketWaitEnumerator's wait loop early.
	/// </summary>
	[System.Serializable]
	internal sealed class ConnectedHandler
	{
		internal DFNetwork.FlagHolder Holder;
		
		public ConnectedHandler(DFNetwork.FlagHolder a)
		{
			Holder = a;
		}
		
		public void HandleConnected(SocketIOConnection a, SocketIOMessage b)
		{
			Debug.Log("socket error");
			Holder.Flag = true;
		}
	}
	
	/// <summary>
	/// Registered for the socket's error event.
	/// </summary>
	[System.Serializable]
	internal sealed class SocketStartHandler
	{
		internal DFNetwork.ConnectionHolder Holder;
		
		internal DFNetwork Network;
		
		public SocketStartHandler(DFNetwork.ConnectionHolder a, DFNetwork b)
		{
			Holder = a;
			Network = b;
		}
		
		public void HandleSocketStart(SocketIOConnection a, SocketIOMessage b)
		{
			// Marking the socket closed ends the wait loop and makes the next SocketWaitRoutine or
			// RetryRoutine build a new connection. The callback then receives "socket_error" with
			// three empty strings.
			Network.socketClosed = true;
			if (Holder.Callback != null)
			{
				object obj = Holder.Callback.Call(new object[4]
				{
					"socket_error",
					string.Empty,
					string.Empty,
					string.Empty
				});
			}
		}
	}
	
	/// <summary>
	/// Registered for the socket's close event.
	/// </summary>
	[System.Serializable]
	internal sealed class SocketRetryHandler
	{
		internal DFNetwork Network;
		
		internal DFNetwork.ConnectionHolder Holder;
		
		public SocketRetryHandler(DFNetwork a, DFNetwork.ConnectionHolder b)
		{
			Network = a;
			Holder = b;
		}
		
		public void HandleSocketRetry(SocketIOConnection a, SocketIOMessage b)
		{
			// Marks the socket closed and reports "socket_close" to the callback.
			Network.socketClosed = true;
			if (Holder.Callback != null)
			{
				object obj = Holder.Callback.Call(new object[4]
				{
					"socket_close",
					string.Empty,
					string.Empty,
					string.Empty
				});
			}
			// After 10 seconds, WaitRoutine reconnects unless resetFlag or pauseState is set or a
			// live socket exists by then.
			Coroutine g = Network.StartWaitCoroutine(10);
		}
	}
	
	/// <summary>
	/// Registered for the socket's end event.
	/// </summary>
	[System.Serializable]
	internal sealed class SocketCloseHandler
	{
		internal DFNetwork.ConnectionHolder Holder;
		
		internal DFNetwork Network;
		
		public SocketCloseHandler(DFNetwork.ConnectionHolder a, DFNetwork b)
		{
			Holder = a;
			Network = b;
		}
		
		public void HandleSocketClose(SocketIOConnection a, SocketIOMessage b)
		{
			// Marks the socket closed and reports "socket_end" to the callback.
			Network.socketClosed = true;
			if (Holder.Callback != null)
			{
				object obj = Holder.Callback.Call(new object[4]
				{
					"socket_end",
					string.Empty,
					string.Empty,
					string.Empty
				});
			}
			// The hosting GameObject is destroyed and the socket reference cleared, so later emits
			// find no socket. The reference stays set when Target is null.
			if (Holder.Target != null)
			{
				UnityEngine.Object.Destroy(Holder.Target);
				Network.socket = null;
			}
			// A reconnect attempt follows after 4 seconds, subject to the same checks as in
			// WaitRoutine.
			Network.StartWaitCoroutine(4);
		}
	}
	
	/// <summary>
	/// Registered for the status event.
	/// </summary>
	[System.Serializable]
	internal sealed class SocketErrorHandler
	{
		internal DFNetwork Network;
		
		internal DFNetwork.ConnectionHolder Holder;
		
		public SocketErrorHandler(DFNetwork a, DFNetwork.ConnectionHolder b)
		{
			Network = a;
			Holder = b;
		}
		
		public void HandleSocketError(SocketIOConnection a, SocketIOMessage b)
		{
			try
			{
				// The first argument is forwarded to the callback under the tag "error"; a missing
				// or malformed argument list throws and is logged.
				string text = ((object[])(b.args))[0] as string;
				if (Holder.Callback != null)
				{
					object obj = Holder.Callback.Call(new object[4]
					{
						"error",
						text,
						string.Empty,
						string.Empty
					});
				}
				// Only the exact text "g0" marks the game as connected; other values leave
				// gameConnected as it was.
				if (text == "g0")
				{
					Network.gameConnected = true;
				}
			}
			catch (System.Exception ex)
			{
				Debug.LogError(ex);
			}
		}
	}
	
	/// <summary>
	/// Registered for serverCharTimeUpdated.
	/// </summary>
	[System.Serializable]
	internal sealed class SocketMessageHandler
	{
		internal DFNetwork Network;
		
		internal DFNetwork.ConnectionHolder Holder;
		
		public SocketMessageHandler(DFNetwork a, DFNetwork.ConnectionHolder b)
		{
			Network = a;
			Holder = b;
		}
		
		public void HandleSocketMessage(SocketIOConnection a, SocketIOMessage b)
		{
			try
			{
				// The three string arguments are logged and forwarded with the event name as tag.
				string text = ((object[])(b.args))[0] as string;
				string text2 = ((object[])(b.args))[1] as string;
				string text3 = ((object[])(b.args))[2] as string;
				Debug.Log(text + " <-serverCharTimeUpdated-> " + text2 + " <-player.myhiveid-> " + text3);
				if (Holder.Callback != null)
				{
					object obj = Holder.Callback.Call(new object[4]
					{
						"serverCharTimeUpdated",
						text,
						text2,
						text3
					});
				}
				// This event is where queued contexts are flushed. Only the newest one is emitted,
				// and the whole list is then cleared.
				if (Network.pendingContexts.Count > 0)
				{
					Network.EmitSocketEventC(Network.pendingContexts[Network.pendingContexts.Count - 1]);
					Network.pendingContexts.Clear();
				}
			}
			catch (System.Exception ex)
			{
				Debug.LogError(ex);
			}
		}
	}
	
	/// <summary>
	/// Registered for getMasterMetricScaleJson; it forwards the three string arguments with the
	/// event name as tag.
	/// </summary>
	[System.Serializable]
	internal sealed class SocketEventHandler
	{
		internal DFNetwork.ConnectionHolder Holder;
		
		public SocketEventHandler(DFNetwork.ConnectionHolder a)
		{
			Holder = a;
		}
		
		public void HandleSocketEvent(SocketIOConnection a, SocketIOMessage b)
		{
			try
			{
				string text = ((object[])(b.args))[0] as string;
				string text2 = ((object[])(b.args))[1] as string;
				string text3 = ((object[])(b.args))[2] as string;
				Debug.Log(text + " <-serverCharTimeUpdated-> " + text2 + " <-userinfo-> " + text3);
				if (Holder.Callback != null)
				{
					object obj = Holder.Callback.Call(new object[4]
					{
						"getMasterMetricScaleJson",
						text,
						text2,
						text3
					});
				}
			}
			catch (System.Exception ex)
			{
				Debug.LogError(ex);
			}
		}
	}
	
	/// <summary>
	/// Registered for server_time.
	/// </summary>
	[System.Serializable]
	internal sealed class SocketCountHandler
	{
		internal DFNetwork.ConnectionHolder Holder;
		
		internal DFNetwork Network;
		
		public SocketCountHandler(DFNetwork.ConnectionHolder a, DFNetwork b)
		{
			Holder = a;
			Network = b;
		}
		
		public void HandleSocketCount(SocketIOConnection a, SocketIOMessage b)
		{
			try
			{
				// The first argument must be a boxed integer, and it is stored as rank. Any other
				// type throws, so Enabled stays false and the wait loop goes on.
				int num = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(((object[])(b.args))[0]);
				Network.rank = num;
				if (Holder.Callback != null)
				{
					// The rank is passed as text, so 42 arrives as "42".
					object obj = Holder.Callback.Call(new object[4]
					{
						"server_time",
						string.Empty + Network.rank,
						string.Empty,
						string.Empty
					});
				}
				// Setting Enabled ends SocketWaitEnumerator's wait loop even before the socket
				// reports ready.
				Holder.Enabled = true;
			}
			catch (System.Exception ex)
			{
				Debug.LogError(ex);
			}
		}
	}
	
	/// <summary>
	/// Registered for logout; it forwards the three arguments with "logout" as tag.
	/// </summary>
	[System.Serializable]
	internal sealed class SocketDataHandler
	{
		internal DFNetwork.ConnectionHolder Holder;
		
		public SocketDataHandler(DFNetwork.ConnectionHolder a)
		{
			Holder = a;
		}
		
		public void HandleSocketData(SocketIOConnection a, SocketIOMessage b)
		{
			try
			{
				string a2 = ((object[])(b.args))[0] as string;
				string text = ((object[])(b.args))[1] as string;
				string text2 = ((object[])(b.args))[2] as string;
				if (Holder.Callback != null)
				{
					ICallable call = Holder.Callback;
					object[] args = new object[4]
					{
						"logout",
						a2,
						text,
						text2
					};
					object obj = call.Call(args);
				}
			}
			catch (System.Exception ex)
			{
				Debug.LogError(ex);
			}
		}
	}
	
	/// <summary>
	/// Registered for invitation; it forwards the three arguments with "invitation" as tag.
	/// </summary>
	[System.Serializable]
	internal sealed class SocketUpdateHandler
	{
		internal DFNetwork.ConnectionHolder Holder;
		
		public SocketUpdateHandler(DFNetwork.ConnectionHolder a)
		{
			Holder = a;
		}
		
		public void HandleSocketUpdate(SocketIOConnection a, SocketIOMessage b)
		{
			try
			{
				string text = ((object[])(b.args))[0] as string;
				string text2 = ((object[])(b.args))[1] as string;
				string text3 = ((object[])(b.args))[2] as string;
				if (Holder.Callback != null)
				{
					object obj = Holder.Callback.Call(new object[4]
					{
						"invitation",
						text,
						text2,
						text3
					});
				}
			}
			catch (System.Exception ex)
			{
				Debug.LogError(ex);
			}
		}
	}
	
	/// <summary>
	/// Registered for conmsg, but it forwards the three arguments under the tag "connect".
	/// </summary>
	[System.Serializable]
	internal sealed class SocketNoticeHandler
	{
		internal DFNetwork.ConnectionHolder Holder;
		
		public SocketNoticeHandler(DFNetwork.ConnectionHolder a)
		{
			Holder = a;
		}
		
		public void HandleSocketNotice(SocketIOConnection a, SocketIOMessage b)
		{
			try
			{
				string text = ((object[])(b.args))[0] as string;
				string text2 = ((object[])(b.args))[1] as string;
				string text3 = ((object[])(b.args))[2] as string;
				if (Holder.Callback != null)
				{
					object obj = Holder.Callback.Call(new object[4]
					{
						"connect",
						text,
						text2,
						text3
					});
				}
			}
			catch (System.Exception ex)
			{
				Debug.LogError(ex);
			}
		}
	}
	
	/// <summary>
	/// Registered for _invitation; it forwards the three arguments with "_invitation" as tag.
	/// </summary>
	[System.Serializable]
	internal sealed class SocketAlertHandler
	{
		internal DFNetwork.ConnectionHolder Holder;
		
		public SocketAlertHandler(DFNetwork.ConnectionHolder a)
		{
			Holder = a;
		}
		
		public void HandleSocketAlert(SocketIOConnection a, SocketIOMessage b)
		{
			try
			{
				string text = ((object[])(b.args))[0] as string;
				string text2 = ((object[])(b.args))[1] as string;
				string text3 = ((object[])(b.args))[2] as string;
				if (Holder.Callback != null)
				{
					object obj = Holder.Callback.Call(new object[4]
					{
						"_invitation",
						text,
						text2,
						text3
					});
				}
			}
			catch (System.Exception ex)
			{
				Debug.LogError(ex);
			}
		}
	}
	
	/// <summary>
	/// Result wrapper for the login, device and sync routines: it persists what a successful reply
	/// carries, then calls the caller's callable.
	/// </summary>
	[System.Serializable]
	internal sealed class SessionStore
	{
		internal DFNetwork Network;
		
		internal string Key;
		
		internal ICallable Callback;
		
		public SessionStore(DFNetwork a, string b, ICallable d)
		{
			Network = a;
			Key = b;
			Callback = d;
		}
		
		public void StoreResult(object a, int b, Dictionary<string, object> d)
		{
			// Nothing is saved unless the error is falsy, the status is exactly 200 and data is
			// present; the callback runs either way.
			if (!Boo.Lang.Runtime.RuntimeServices.ToBool(a) && b == 200 && d != null)
			{
				if (Key == "userkey")
				{
					// A userkey that is missing or not a string leaves playerId and the stored
					// prefs unchanged.
					if (d.ContainsKey(Key) && d[Key] is string)
					{
						Network.SetPlayerId(d[Key] as string);
						// d must also contain "session"; otherwise the indexer throws before
						// PlayerPrefs is written and before the callback runs.
						PlayerProgress.mbt().__n51b05cecae8a29507731d305(d["session"] as string);
						PlayerPrefs.SetString(Key, d[Key] as string);
						PlayerPrefs.Save();
					}
				}
				else
				{
					// For any key other than userkey, the current baseUrl is saved, which marks
					// SyncProgress as done for this server.
					PlayerPrefs.SetString(Key, baseUrl);
					PlayerPrefs.Save();
				}
			}
			if (Callback != null)
			{
				object obj = Callback.Call(new object[3]
				{
					a,
					b,
					d
				});
			}
		}
	}
	
	/// <summary>
	/// Sequence object whose enumerator performs one HTTP request; each GetEnumerator call returns
	/// a fresh enumerator with its own state.
	/// </summary>
	[System.Serializable]
	internal sealed class SendRequestGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal Dictionary<string, object> Payload;
		
		internal int Mode;
		
		internal ICallable Callback;
		
		internal DFNetwork Network;
		
		public SendRequestGenerator(Dictionary<string, object> a, int b, ICallable d, DFNetwork g)
		{
			Payload = a;
			Mode = b;
			Callback = d;
			Network = g;
		}
		
		public override IEnumerator<object> GetEnumerator()
		{
			return new DFNetwork.SendRequestGenerator.SendRequestEnumerator(Payload, Mode, Callback, Network);
		}
		
		/// <summary>
		/// Coroutine body of SendRequestRoutine, written as a state machine: 2 waits for the HTTP
		/// reply, 3 waits while a resend popup is open, 4 waits on a resend coroutine, and 1 means
		/// finished.
		/// </summary>
		[System.Serializable]
		internal sealed class SendRequestEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
		{
			internal DFNetwork.OverlayArgs Args;
			
			internal HTTP.Request Request;
			
			internal object Error;
			
			internal int Status;
			
			internal Dictionary<string, object> Data;
			
			internal string Code;
			
			internal string Message;
			
			internal Dictionary<string, object> Payload;
			
			internal int Mode;
			
			internal ICallable Callback;
			
			internal DFNetwork Network;
			
			public SendRequestEnumerator(Dictionary<string, object> a, int b, ICallable d, DFNetwork g)
			{
				Payload = a;
				Mode = b;
				Callback = d;
				Network = g;
			}
			
			public override bool MoveNext()
			{
				// The first call has no resume state and starts at the top; every later call jumps
				// back to the point where it yielded.
				switch (_state)
				{
					case 4: goto resume4;
					case 3: goto resume3;
					case 2: goto resume2;
					case 1: return false;
				}
				// While a reset is pending, the request is neither sent nor reported to its
				// callback.
				if (Network.resetFlag)
				{
					return false;
				}
				Network.busy = true;
				// The arguments are captured so that a popup button or OverlayCallback can resend
				// the same request later.
				Args = new DFNetwork.OverlayArgs();
				Args.Payload = Payload;
				Args.Mode = Mode;
				Args.Callback = Callback;
				// Uses the base URL, and the payload is modified in place by the signing step.
				Request = Network.BuildSignedRequest(Payload);
				Request.Send();
			resume2:
				if (!Request.isDone)
				{
					// Yields null once per frame until the HTTP request completes.
					return YieldDefault(2);
				}
				Network.busy = false;
				Error = null;
				Status = -1;
				Data = null;
				// Status stays -1 only when the error is set before a response is read. Any HTTP
				// reply sets Status, so a 500 reply with a JSON body reaches the callback as a
				// normal result.
				if (Request.exception != null)
				{
					Error = Request.exception.Message;
				}
				else if (Request.response == null)
				{
					Error = "no-response";
				}
				else
				{
					Status = Request.response.status;
					try
					{
						Data = JsonFx.Json.JsonReader.Deserialize(Request.response.Text) as Dictionary<string, object>;
					}
					catch (System.Exception ex)
					{
						Debug.LogWarning("DFNetwork: the answer is not JSON: " + ex.Message);
					}
					// A body that is not a JSON object gives "invalid-response" but keeps the real
					// status; an HTML page returned with 502 ends up with Status 502 and that
					// error.
					if (Data == null)
					{
						Error = "invalid-response";
					}
				}
				// Every request is logged as its action and status, with the error text when there
				// is one.
				Debug.Log("DFNetwork: " + (Payload["action"] as string) + " -> " + Status + ((Error != null) ? (" " + Error) : string.Empty));
				if (logRequests && Data != null)
				{
					Debug.Log(JsonFx.Json.JsonWriter.Serialize(Data));
				}
				// A code value that is not a string gives null, so it matches neither maintenance
				// nor force_update.
				Code = (Data != null && Data.ContainsKey("code")) ? (Data["code"] as string) : null;
				// With an error, the message is the error text; otherwise it comes from codekey,
				// code, error or error_log in the reply.
				Message = Network.ResolveMessage(Error, Data);
				// A string msg in the reply overrides the message chosen above.
				if (Data != null && Data.ContainsKey("msg") && Data["msg"] is string)
				{
					Message = Data["msg"] as string;
				}
				// Maintenance ends the request without calling the callback. For a reply of
				// {"code":"maintenance"} with no msg, the popup text is "maintenance".
				if (Mode != EXCEPTION_CB && Code == "maintenance")
				{
					if (DFOverlay.GetInstance() != null)
					{
						DFOverlay.GetInstance().HideLoading();
						DFOverlay.GetInstance().ShowConfirmPopup(Message, new string[0], new CompilerGenerated.VoidCallback(Network.OnOverlayClosed), new CompilerGenerated.VoidCallback(Network.OnOverlayClosed));
					}
					else
					{
						Network.OpenOverlay("ko.message.notice.maintenance");
					}
					return YieldDefault(1);
				}
				// Code was read from Data, so Data is not null here. The reply's url is kept for
				// the popup buttons.
				if (Mode != EXCEPTION_CB && Code == "force_update")
				{
					Args.Url = Data.ContainsKey("url") ? (Data["url"] as string) : null;
					// Blocks every later request until SetReady, and the callback is never called
					// for this one.
					Network.resetFlag = true;
					if (DFOverlay.GetInstance() != null)
					{
						DFOverlay.GetInstance().HideLoading();
						DFOverlay.GetInstance().ShowConfirmPopup(Message, new string[0], new CompilerGenerated.VoidCallback(new DFNetwork.UrlOpener(Args).OpenUrlOrQuit), new CompilerGenerated.VoidCallback(new DFNetwork.UrlOpener(Args).OpenUrlOrQuit));
					}
					else
					{
						new DFNetwork.UrlOpener(Args).OpenUrlOrQuit();
					}
					return YieldDefault(1);
				}
				// For EXCEPTION_YESNO_RESET with an overlay, the user chooses between a resend and
				// a return to the title scene, and the enumerator waits at state 3. Without an
				// overlay, the next check handles the error.
				if (Error != null && Mode == EXCEPTION_YESNO_RESET && DFOverlay.GetInstance() != null)
				{
					DFOverlay.GetInstance().HideLoading();
					DFOverlay.GetInstance().ShowConfirmPopup(Message, new string[0], new CompilerGenerated.VoidCallback(new DFNetwork.OverlayStarter(Network, Args).StartPostRequest), new CompilerGenerated.VoidCallback(Network.OnOverlayConfirmed));
					goto resume3;
				}
				// Any other failed request outside EXCEPTION_CB shows the message overlay and
				// blocks later requests; its callback is not called.
				if (Error != null && Mode != EXCEPTION_CB)
				{
					Network.resetFlag = true;
					Network.OpenOverlay(Message);
					return YieldDefault(1);
				}
				// Successful replies, and every outcome in EXCEPTION_CB mode, are passed on
				// through OverlayCallback, which may also resend.
				new DFNetwork.OverlayCallback(Network, Args).HandleOverlayResult(Error, Status, Data);
				return YieldDefault(1);
			// Keeps waiting frame by frame while the popup is unanswered and an overlay still
			// exists.
			resume3:
				if (Args.Retry == null && DFOverlay.GetInstance() != null)
				{
					return YieldDefault(3);
				}
				// Once a resend has started, this coroutine yields on it, so a caller that yields
				// on the original coroutine resumes only after the resend finishes.
				if (Args.Retry != null)
				{
					return Yield(4, Args.Retry);
				}
			// The resend's own enumerator calls the callback, so this one ends without calling it.
			resume4:
				return YieldDefault(1);
			}
		}
	}
	
	/// <summary>
	/// Sequence for DelayRoutine.
	/// </summary>
	[System.Serializable]
	internal sealed class DelayGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal float Delay;
		
		internal DFNetwork Network;
		
		public DelayGenerator(float a, DFNetwork b)
		{
			Delay = a;
			Network = b;
		}
		
		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new DFNetwork.DelayGenerator.DelayEnumerator(Delay, Network);
		}
		
		[System.Serializable]
		internal sealed class DelayEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal float Delay;
			
			internal DFNetwork Network;
			
			public DelayEnumerator(float a, DFNetwork b)
			{
				Delay = a;
				Network = b;
			}
			
			/// <summary>
			/// Sets resetFlag first, so no request starts during the wait, then calls
			/// OnOverlayConfirmed after Delay seconds.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				Network.resetFlag = true;
				return Yield(2, new WaitForSeconds(Delay));
			resume2:
				Network.OnOverlayConfirmed();
				return YieldDefault(1);
			}
		}
	}
	
	/// <summary>
	/// Sequence for SocketWaitRoutine; Timeout is a number of seconds.
	/// </summary>
	[System.Serializable]
	internal sealed class SocketWaitGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal int Timeout;
		
		internal ICallable Callback;
		
		internal DFNetwork Network;
		
		public SocketWaitGenerator(int a, ICallable b, DFNetwork d)
		{
			Timeout = a;
			Callback = b;
			Network = d;
		}
		
		public override IEnumerator<object> GetEnumerator()
		{
			return new DFNetwork.SocketWaitGenerator.SocketWaitEnumerator(Timeout, Callback, Network);
		}
		
		[System.Serializable]
		internal sealed class SocketWaitEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
		{
			internal DFNetwork.ConnectionHolder Holder;
			
			internal DFNetwork.FlagHolder Failed;
			
			internal float StartTime;
			
			internal int Timeout;
			
			internal ICallable Callback;
			
			internal DFNetwork Network;
			
			public SocketWaitEnumerator(int a, ICallable b, DFNetwork d)
			{
				Timeout = a;
				Callback = b;
				Network = d;
			}
			
			public override bool MoveNext()
			{
				// Either reuses a live socket immediately or builds a new connection and waits for
				// it, then emits the current context once the socket is ready.
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				// A null callback keeps the previously stored one, so reconnect routines can pass
				// socketCallback back in.
				if (Callback != null)
				{
					Network.socketCallback = Callback;
				}
				// Reuse path: the shared holder is pointed at the current callback, so the
				// existing handlers report to it, and the coroutine ends without yielding.
				if ((bool)Network.socket && !Network.socketClosed)
				{
					Network.socketHolder.Callback = Network.socketCallback;
					if (Network.currentContext != null)
					{
						Network.EmitSocketEventC(Network.currentContext);
					}
					return false;
				}
				// A socket that exists but is marked closed is destroyed before it is replaced.
				if ((bool)Network.socket)
				{
					UnityEngine.Object.Destroy(((Component)(Network.socket)).gameObject);
					Network.socket = null;
				}
				// Each connection gets a new holder. Handlers of a destroyed socket keep their old
				// holder and never see the new callback.
				Holder = new DFNetwork.ConnectionHolder();
				Holder.Callback = Network.socketCallback;
				Network.socketHolder = Holder;
				Holder.Enabled = false;
				Holder.Target = new GameObject("SocketIOConnection");
				GameObject.DontDestroyOnLoad(Holder.Target);
				Failed = new DFNetwork.FlagHolder();
				// Fresh flags for the new connection, so earlier error and close events do not end
				// the wait loop below.
				Network.socketClosed = false;
				Network.socketStarted = true;
				Network.gameConnected = false;
				// Captures the static serverUrl at connect time; later config changes do not
				// affect this socket.
				Network.socketHost = serverUrl;
				Network.socket = Holder.Target.AddComponent<SocketIOConnection>();
				// Handlers are registered before Connect so that no event from the connection
				// attempt goes unhandled.
				Network.socket.On("connect", Network.OnSocketConnect);
				Network.socket.On("disconnect", Network.OnSocketDisconnect);
				Network.socket.On("reconnect", Network.OnSocketReconnect);
				// A per-connection flag box lets connect_failed end this specific wait loop.
				Network.socket.On("connect_failed", new DFNetwork.ConnectedHandler(Failed).HandleConnected);
				Network.socket.On("error", new DFNetwork.SocketStartHandler(Holder, Network).HandleSocketStart);
				Network.socket.On("close", new DFNetwork.SocketRetryHandler(Network, Holder).HandleSocketRetry);
				Network.socket.On("end", new DFNetwork.SocketCloseHandler(Holder, Network).HandleSocketClose);
				Network.socket.On("status", new DFNetwork.SocketErrorHandler(Network, Holder).HandleSocketError);
				Network.socket.On("serverCharTimeUpdated", new DFNetwork.SocketMessageHandler(Network, Holder).HandleSocketMessage);
				Network.socket.On("getMasterMetricScaleJson", new DFNetwork.SocketEventHandler(Holder).HandleSocketEvent);
				Network.socket.On("server_time", new DFNetwork.SocketCountHandler(Holder, Network).HandleSocketCount);
				Network.socket.On("logout", new DFNetwork.SocketDataHandler(Holder).HandleSocketData);
				Network.socket.On("invitation", new DFNetwork.SocketUpdateHandler(Holder).HandleSocketUpdate);
				Network.socket.On("conmsg", new DFNetwork.SocketNoticeHandler(Holder).HandleSocketNotice);
				Network.socket.On("_invitation", new DFNetwork.SocketAlertHandler(Holder).HandleSocketAlert);
				Network.socket.On("exception", Network.OnSessionExpired);
				Network.socket.On("notice", Network.OnNoticeReceived);
				Network.socket.On("aborted", Network.OnServerStatus);
				Network.socket.url = Network.socketHost;
				Network.socket.Connect();
				// Real time since startup is used, so the timeout is not affected by
				// Time.timeScale.
				StartTime = Time.realtimeSinceStartup;
			// The wait ends when the socket is ready, server_time has arrived, the connection
			// failed, an error, close or end was seen, the socket was destroyed, or Timeout
			// seconds passed. For example, with Timeout 10 and no events it ends about 10 seconds
			// after Connect.
			resume2:
				if ((bool)Network.socket && !Network.socket.Ready && !Holder.Enabled && !Failed.Flag && !Network.socketClosed && Time.realtimeSinceStartup - StartTime < Timeout)
				{
					return YieldDefault(2);
				}
				// The context is emitted only when the socket is ready. After a timeout or failure
				// it is neither sent nor queued here.
				if ((bool)Network.socket && Network.socket.Ready && Network.currentContext != null)
				{
					Network.EmitSocketEventC(Network.currentContext);
				}
				return YieldDefault(1);
			}
		}
	}
	
	/// <summary>
	/// Sequence for RetryRoutine; Channel is the number sent with connect.
	/// </summary>
	[System.Serializable]
	internal sealed class RetryGenerator : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal int Channel;
		
		internal DFNetwork Network;
		
		public RetryGenerator(int a, DFNetwork b)
		{
			Channel = a;
			Network = b;
		}
		
		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new DFNetwork.RetryGenerator.RetryEnumerator(Channel, Network);
		}
		
		[System.Serializable]
		internal sealed class RetryEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal int Channel;
			
			internal DFNetwork Network;
			
			public RetryEnumerator(int a, DFNetwork b)
			{
				Channel = a;
				Network = b;
			}
			
			/// <summary>
			/// Ensures a socket exists and then emits connect with the channel number as text.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				// A missing or closed socket triggers a connection attempt of up to 10 seconds
				// using the stored callback, and this enumerator waits for it.
				if (!(bool)Network.socket || Network.socketClosed)
				{
					return Yield(2, Network.StartCoroutine(Network.SocketWaitRoutine(10, Network.socketCallback)));
				}
			// connect is emitted even if the attempt failed; EmitSocketEventD then drops it when
			// the socket is not ready.
			resume2:
				Network.EmitSocketEventD(Channel.ToString());
				return YieldDefault(1);
			}
		}
	}
	
	/// <summary>
	/// Sequence for WaitRoutine, used by the close and end handlers to reconnect after a pause.
	/// </summary>
	[System.Serializable]
	internal sealed class WaitGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal float Delay;
		
		internal DFNetwork Network;
		
		public WaitGenerator(float a, DFNetwork b)
		{
			Delay = a;
			Network = b;
		}
		
		public override IEnumerator<object> GetEnumerator()
		{
			return new DFNetwork.WaitGenerator.WaitEnumerator(Delay, Network);
		}
		
		[System.Serializable]
		internal sealed class WaitEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
		{
			internal float Delay;
			
			internal DFNetwork Network;
			
			public WaitEnumerator(float a, DFNetwork b)
			{
				Delay = a;
				Network = b;
			}
			
			/// <summary>
			/// Waits Delay seconds, then starts a new connection attempt of up to 10 seconds unless
			/// something makes it unnecessary.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 3: goto resume3;
					case 2: goto resume2;
					case 1: return false;
				}
				return Yield(2, new WaitForSeconds(Delay));
			// No reconnect while a reset is pending, while pauseState is set, or when a socket
			// exists and is not marked closed.
			resume2:
				if (Network.resetFlag || Network.pauseState || ((bool)Network.socket && !Network.socketClosed))
				{
					return YieldDefault(1);
				}
				// Uses the stored callback, so the new socket's handlers report to the same
				// receiver as before.
				return Yield(3, Network.StartCoroutine(Network.SocketWaitRoutine(10, Network.socketCallback)));
			resume3:
				return YieldDefault(1);
			}
		}
	}
}
