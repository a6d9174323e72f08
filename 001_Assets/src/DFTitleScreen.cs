/*
 * Runs the title screen from patching through to scene load. OnPressed starts the intro coroutine.
 * The intro waits for the patcher download and then for DownloadDataRoutine (server info, label
 * data, then one texture per JSON key). It shows a blocking dialog on either error; otherwise it
 * marks the screen initialized and hooks the HiveBinder events. A login event queries every server
 * through SendRequestRoutine and logs in, and success calls RefreshTitleState. That fades the
 * splash through OnTick and enables the start buttons after a delay; StartGame then loads the next
 * level while OnTick drives the progress meter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Core;

[System.Serializable]
public partial class DFTitleScreen : JObject
{
	public tk2dSpriteCollectionData base_collection_;

	/// <summary>
	/// Static, so it outlives this screen object. Once HandleDataDownloaded sets it, later
	/// DownloadDataRoutine runs return right after the server-info step. The login and
	/// server-switch handlers reassign it when the chosen server differs from Language.ServerName.
	/// </summary>
	[System.NonSerialized]
	public static bool json_data_downloaded_;

	private JSprite backgroundSprite;

	private JSprite effectSprite;

	private JSprite versionSprite;

	private DFPartyHPMeter progressMeter;

	private JSprite progressMeterIcon;

	private DFButton2 startButton;

	/// <summary>
	/// Captured in OnInitialize and written back by the menu delay coroutine before the start
	/// button is shown; hitAreaPosition works the same way.
	/// </summary>
	private Vector4 startButtonPosition;

	private DFButton2 infoButton;

	private JDynamicText infoText;

	private DFButton2 hitAreaButton;

	private Vector4 hitAreaPosition;

	/// <summary>
	/// Set by RefreshTitleState on its first full pass. It decides whether the splash sprites are
	/// reset and the music started, and PlayIntroSound plays only while it is false.
	/// </summary>
	private bool started = false;

	/// <summary>
	/// Set true by the menu delay coroutine. StartGame refuses to run unless it is true and clears
	/// it, so a second click cannot start a second level load.
	/// </summary>
	private bool menuReady = false;

	private bool transitionDone = false;

	/// <summary>
	/// Set by the splash coroutine. While true, OnTick advances fadeTime and recolors the
	/// background and effect sprites, and OnTick clears it once progress passes its end threshold.
	/// </summary>
	private bool fading = false;

	private float fadeTime = 0;

	private float effectFadeStart;

	private float backgroundFadeStart;

	private bool loadingLevel = false;

	private float loadTime = 0;

	/// <summary>
	/// Index of the last load-progress step that OnTick acted on. StartGame sets it to -1 so that
	/// the first step, 0, always updates the meter.
	/// </summary>
	private int loadTick;

	/// <summary>
	/// Assigned by StartGame before loadingLevel is set, so OnTick never reads its progress while
	/// it is still unassigned.
	/// </summary>
	private AsyncOperation loadOperation;

	private AudioSource bgmSource;

	private AudioSource soundSource;

	private bool avoidPowerSave;

	private bool bgmEnabled;

	private JRectangle localizeView;

	private JSprite localizeProgress;

	private JDynamicText patchingText;

	private JDynamicText downloadStateText;

	private JDynamicText networkStateText;

	private JObject messageDialog;

	private DFButton2 messageButton;

	private JDynamicText messageText;

	private JObject networkBlock;

	/// <summary>
	/// Counts Hive initialization failures across retries; the failure message shows the running
	/// count.
	/// </summary>
	private int initFailCount = 0;

	/// <summary>
	/// Holds the running request so the download coroutine can yield on it. HandleServerInfo clears
	/// it, and HandleDataDownloaded clears dataDownloadRoutine the same way.
	/// </summary>
	private Coroutine serverInfoRoutine;

	private Coroutine dataDownloadRoutine;

	/// <summary>
	/// Reset to null at the start of DownloadDataRoutine and set by HandleDataDownloaded on
	/// failure. A non-null value after the download makes the intro stop and show it. errorUrl is
	/// optional; when present, OpenUpdateOrQuit opens it instead of quitting.
	/// </summary>
	private string errorDescription;

	private string errorUrl;

	private AndroidPatcher patcher;

	/// <summary>
	/// Set by the intro coroutine only after both the patch and the data download succeed. Until
	/// then, RefreshTitleState stops after its first steps and RetryLoginIfReady does nothing.
	/// </summary>
	private bool initialized = false;

	/// <summary>
	/// Filled by the connect coroutine with one summary per account id, keyed by that id.
	/// ConnectToServer consumes it once and sets it back to null.
	/// </summary>
	public Dictionary<string,Dictionary<string,object>> vidToUuidMap;

	/// <summary>
	/// Gives the fade start levels, loadTick and the two option flags their starting values.
	/// OnInitialize later replaces both flags with stored PlayerPrefs values.
	/// </summary>
	public DFTitleScreen()
	{
		effectFadeStart = EmbeddedResourceLoader.bxn ( 202353 ) ;
		backgroundFadeStart = EmbeddedResourceLoader.bxn ( 202357 ) ;
		loadTick = EmbeddedResourceLoader.bxn ( 202361 ) ;
		avoidPowerSave = EmbeddedResourceLoader.bxn ( 202365 ) != 0 ;
		bgmEnabled = EmbeddedResourceLoader.bxn ( 202369 ) != 0 ;
	}

	/// <summary>
	/// Finds every child the screen drives and sets its starting visibility. It also reads each
	/// option flag by comparing a stored PlayerPrefs int with a loader value, and finds or creates
	/// the patcher object.
	/// </summary>
	public override void OnInitialize()
	{
		backgroundSprite = (JSprite) FindChild ( SecondaryResourceLoader.bxs ( 102558 ) ) ;
		effectSprite = (JSprite) FindChild ( SecondaryResourceLoader.bxs ( 203962 ) ) ;
		versionSprite = (JSprite) FindChild ( SecondaryResourceLoader.bxs ( 240153 ) ) ;
		progressMeter = (DFPartyHPMeter) FindChild ( SecondaryResourceLoader.bxs ( 203967 ) ) ;
		progressMeterIcon = (JSprite) FindChild ( SecondaryResourceLoader.bxs ( 240162 ) ) ;
		patchingText = (JDynamicText) FindChild ( SecondaryResourceLoader.bxs ( 203990 ) ) ;
		downloadStateText = (JDynamicText) FindChild ( SecondaryResourceLoader.bxs ( 240173 ) ) ;
		networkStateText = (JDynamicText) FindChild ( SecondaryResourceLoader.bxs ( 178973 ) ) ;
		startButton = (DFButton2) FindChild ( SecondaryResourceLoader.bxs ( 240192 ) ) ;
		infoButton = (DFButton2) FindChild ( SecondaryResourceLoader.bxs ( 240209 ) ) ;
		infoText = (JDynamicText) infoButton . FindChild ( SecondaryResourceLoader.bxs ( 9791 ) ) ;
		backgroundSprite . SetVisible (
		EmbeddedResourceLoader.bxn ( 202045 ) != 0 ) ;
		effectSprite . SetVisible (
		EmbeddedResourceLoader.bxn ( 202049 ) != 0 ) ;
		versionSprite . SetVisible (
		EmbeddedResourceLoader.bxn ( 202053 ) != 0 ) ;
		progressMeter . SetVisible (
		EmbeddedResourceLoader.bxn ( 202057 ) != 0 ) ;
		patchingText . SetVisible (
		EmbeddedResourceLoader.bxn ( 202061 ) != 0 ) ;
		startButton . SetVisible (
		EmbeddedResourceLoader.bxn ( 202065 ) != 0 ) ;
		startButtonPosition = startButton . GetPosition ( ) ;
		infoButton . SetVisible (
		EmbeddedResourceLoader.bxn ( 202069 ) != 0 ) ;
		hitAreaButton = (DFButton2) FindChild ( SecondaryResourceLoader.bxs ( 240238 ) ) ;
		hitAreaPosition = hitAreaButton . GetPosition ( ) ;
		hitAreaButton . SetVisible (
		EmbeddedResourceLoader.bxn ( 202073 ) != 0 ) ;
		messageDialog = FindChild ( SecondaryResourceLoader.bxs ( 190538 ) ) ;
		messageText = (JDynamicText) messageDialog . FindByPath ( SecondaryResourceLoader.bxs ( 190933 ) ) ;
		messageButton = (DFButton2) messageDialog . FindChild ( SecondaryResourceLoader.bxs ( 16525 ) ) ;
		networkBlock = FindChild ( SecondaryResourceLoader.bxs ( 240253 ) ) ;
		messageDialog . SetVisible (
		EmbeddedResourceLoader.bxn ( 202077 ) != 0 ) ;
		networkBlock . SetVisible (
		EmbeddedResourceLoader.bxn ( 202081 ) != 0 ) ;
		avoidPowerSave = PlayerPrefs . GetInt ( SecondaryResourceLoader.bxs ( 5744 ) , EmbeddedResourceLoader.bxn ( 202085 ) ) == EmbeddedResourceLoader.bxn ( 202089 ) ;
		bgmEnabled = PlayerPrefs . GetInt ( SecondaryResourceLoader.bxs ( 5769 ) , EmbeddedResourceLoader.bxn ( 202093 ) ) == EmbeddedResourceLoader.bxn ( 202097 ) ;
		localizeView = (JRectangle) FindChild ( SecondaryResourceLoader.bxs ( 240274 ) ) ;
		localizeProgress = (JSprite) localizeView . FindChild ( SecondaryResourceLoader.bxs ( 240153 ) ) ;
		Debug . Log ( SecondaryResourceLoader.bxs ( 240303 ) ) ;
		// The patcher lives on a separately named GameObject. When that object already exists, its
		// component is reused rather than a second one being added.
		GameObject gameObject = GameObject . Find ( SecondaryResourceLoader.bxs ( 240326 ) ) ;
		if ( gameObject == null ) {
			gameObject = new GameObject ( SecondaryResourceLoader.bxs ( 240326 ) ) ;
			patcher = gameObject . AddComponent < AndroidPatcher > ( ) ;
		}
		else
		{
			patcher = gameObject . GetComponent < AndroidPatcher > ( ) ;
		}
	}

	public override void OnPressed()
	{
		// Pressing the screen is the entry point for the whole intro sequence.
		DFTitleScreen self = this ;
		StartCoroutine_Auto ( self.IntroRoutine ( ) ) ;
	}

	/// <summary>
	/// Each routine method wraps a generator object whose enumerator is a hand-written state
	/// machine. The screen reference is passed in so the nested types can reach its private fields.
	/// </summary>
	private System.Collections.IEnumerator IntroRoutine(
	)
	{
		return new DFTitleScreen.IntroGenerator(this).GetEnumerator();
	}

	private System.Collections.IEnumerator DownloadDataRoutine(
	)
	{
		return new DFTitleScreen.DownloadDataGenerator(this).GetEnumerator();
	}

	/// <summary>
	/// Shows the network blocker and the dialog together and fills the text from the message code
	/// and arguments. It then passes the callback to messageButton's __n1e41fa5a397c649fafed65ef.
	/// Callbacks such as HideMenuPanel and RetryInitialize set both elements' visibility again.
	/// </summary>
	private void ShowMessage(string message, string[] args, Boo.Lang.ICallable callback)
	{
		networkBlock . SetVisible (
		EmbeddedResourceLoader.bxn ( 202101 ) != 0 ) ;
		messageDialog . SetVisible (
		EmbeddedResourceLoader.bxn ( 202105 ) != 0 ) ;
		messageText . SetStringCode(message, args);
		messageButton . __n1e41fa5a397c649fafed65ef(callback);
	}

	/// <summary>
	/// Called when a login or server switch completes. It always hides the start and hit-area
	/// buttons and calls HiveBinder.initialize, and stops there until the intro has set
	/// initialized. The first full call resets the splash sprites, places the version sprite,
	/// starts the music when enabled and sets started. Every full call then starts a fresh
	/// SplashRoutine, whose end shows the buttons again.
	/// </summary>
	public virtual void RefreshTitleState()
	{
		startButton.SetVisible ( EmbeddedResourceLoader.bxn ( 202109 ) != 0 );
		hitAreaButton.SetVisible ( EmbeddedResourceLoader.bxn ( 202113 ) != 0 );
		HiveBinder.initialize ();
		if ( ! initialized ) {
			return ;
		}
		menuReady = EmbeddedResourceLoader.bxn ( 202117 ) != 0;
		if ( ! started ) {
			backgroundSprite.ClearEffects ();
			backgroundSprite.SetAlpha ( (float) EmbeddedResourceLoader.bxn ( 202121 ) );
			backgroundSprite.SetVisible ( EmbeddedResourceLoader.bxn ( 202125 ) != 0 );
			effectSprite.ClearEffects ();
			effectSprite.SetAlpha ( (float) EmbeddedResourceLoader.bxn ( 202129 ) );
			effectSprite.SetVisible ( EmbeddedResourceLoader.bxn ( 202133 ) != 0 );
			Vector2 screenSize = __n7eddc22b5fb2e3edcb7fbd4f ();
			Vector2 backgroundSize = backgroundSprite.GetDimensions ();
			versionSprite.SetPosition ( new Vector4 ( EmbeddedResourceLoader.ste ( 202137 ) , EmbeddedResourceLoader.ste ( 202141 ) , EmbeddedResourceLoader.bxn ( 202145 ) , StringTable2.rki ( __n7eddc22b5fb2e3edcb7fbd4f (), (float) EmbeddedResourceLoader.bxn ( 202149 ) , (float) EmbeddedResourceLoader.bxn ( 202153 ) ) ) );
			versionSprite.ClearEffects ();
			versionSprite.SetAlpha ( (float) EmbeddedResourceLoader.bxn ( 202157 ) );
			versionSprite.SetVisible ( EmbeddedResourceLoader.bxn ( 202161 ) != 0 );
			versionSprite.__n9ddee67f21f22b7d7795f6f6 ( (float) EmbeddedResourceLoader.bxn ( 202165 ) );
			if ( bgmEnabled ) {
				bgmSource.Play ( (ulong) EmbeddedResourceLoader.bxn ( 202169 ) );
			}
			started = EmbeddedResourceLoader.bxn ( 202173 ) != 0;
			__n1e41fa5a397c649fafed65ef ( null );
			Coroutine splash = StartCoroutine_Auto ( SplashRoutine ( ) ) ;
		}
		else
		{
			__n1e41fa5a397c649fafed65ef ( null );
			Coroutine splash = StartCoroutine_Auto ( SplashRoutine ( ) ) ;
		}
	}

	public virtual System.Collections.IEnumerator SplashRoutine()
	{
		return new DFTitleScreen.SplashGenerator(this).GetEnumerator();
	}

	/// <summary>
	/// Two independent jobs share this tick: the splash fade and the level-load meter. An exception
	/// from either is logged, the patcher's version is invalidated and a level index from the
	/// loader is loaded, so a failure here restarts from that level.
	/// </summary>
	public override void OnTick(float deltaTime)
	{
		try {
		if ( fading ) {
			fadeTime += deltaTime ;
			// progress is the elapsed fade time past an initial offset, divided by the fade
			// length. The splash coroutine builds its deadline from the same two loader values, so
			// both agree on when the fade ends. Nothing is recolored until progress reaches the
			// lower bound.
			float progress = ( fadeTime - EmbeddedResourceLoader.ste ( 202177 ) ) / EmbeddedResourceLoader.ste ( 202181 ) ;
			if ( ! ( progress < EmbeddedResourceLoader.bxn ( 202185 ) ) ) {
				// Each level mixes its start value with progress and is then capped before being
				// used as a grey level for both color channels.
				float backgroundLevel = backgroundFadeStart * ( EmbeddedResourceLoader.bxn ( 202189 ) - progress ) + progress ;
				float effectLevel = effectFadeStart * ( EmbeddedResourceLoader.bxn ( 202193 ) - progress ) + progress ;
				if ( ! ( backgroundLevel <= EmbeddedResourceLoader.bxn ( 202197 ) ) ) {
					backgroundLevel = EmbeddedResourceLoader.bxn ( 202201 ) ;
				}
				if ( ! ( effectLevel <= EmbeddedResourceLoader.bxn ( 202205 ) ) ) {
					effectLevel = EmbeddedResourceLoader.bxn ( 202209 ) ;
				}
				effectSprite.SetColor ( new Color ( effectLevel , effectLevel , effectLevel ) );
				backgroundSprite.SetColor ( new Color ( backgroundLevel , backgroundLevel , backgroundLevel ) );
				// Past the end threshold, fading is assigned from the loader; the splash coroutine
				// watches this flag.
				if ( ! ( progress < EmbeddedResourceLoader.bxn ( 202213 ) ) ) {
					fading = EmbeddedResourceLoader.bxn ( 202217 ) != 0;
				}
			}
		}
		if ( loadingLevel ) {
			loadTime += deltaTime ;
			// Updates are throttled to fixed steps: tick counts the whole step intervals elapsed,
			// and the meter changes only when tick changes. Example: after StartGame sets loadTick
			// to -1, the first frame gives tick 0 and updates the meter, and later frames still
			// inside step 0 return early.
			int tick = (int) ( loadTime / EmbeddedResourceLoader.ste ( 202221 ) ) ;
			if ( loadTick == tick ) {
				return ;
			}
			loadTick = tick;
			// percent is an offset plus the load progress scaled by a factor. It is capped at a
			// maximum before the meter animates toward it.
			int percent = (int) ( EmbeddedResourceLoader.bxn ( 202225 ) + loadOperation.progress * EmbeddedResourceLoader.bxn ( 202229 ) ) ;
			if ( percent > EmbeddedResourceLoader.bxn ( 202233 ) ) {
				percent = EmbeddedResourceLoader.bxn ( 202237 ) ;
			}
			progressMeter.AnimateTo ( (float) percent , (float) EmbeddedResourceLoader.bxn ( 202241 ) );
		}
		}catch( Exception ex ){ Debug.LogError ( SecondaryResourceLoader.bxs ( 240357 ) + ex ) ; patcher.InvalidateVersion ( ) ; Debug.LogWarning ( SecondaryResourceLoader.bxs ( 240386 ) ) ; Application.LoadLevel ( EmbeddedResourceLoader.bxn ( 202245 ) ); }
	}

	public virtual System.Collections.IEnumerator WaitAndShowMenu()
	{
		return new DFTitleScreen.MenuDelayGenerator(this).GetEnumerator();
	}

	public virtual void CallNativeFirst()
	{
		// The three CallNative methods fetch a static activity object from one Java class and pass
		// it, in an object array, to a static method on a second Java class; only the method name
		// differs. All three JNI handles are disposed right after the call rather than being held
		// until garbage collection.
		AndroidJavaClass playerClass = new AndroidJavaClass ( SecondaryResourceLoader.bxs ( 187065 ) );
		AndroidJavaObject activity = playerClass.GetStatic < AndroidJavaObject > ( SecondaryResourceLoader.bxs ( 187126 ) ) ;
		AndroidJavaClass nativeClass = new AndroidJavaClass ( SecondaryResourceLoader.bxs ( 240411 ) ) ;
		object[] args = new object [ EmbeddedResourceLoader.bxn ( 202249 ) ] ;
		args [ EmbeddedResourceLoader.bxn ( 202253 ) ] = activity ;
		nativeClass.CallStatic ( SecondaryResourceLoader.bxs ( 240500 ) , args ) ;
		nativeClass.Dispose ( ) ;
		activity.Dispose ( ) ;
		playerClass.Dispose ( ) ;
	}

	public virtual void CallNativeSecond()
	{
		AndroidJavaClass playerClass = new AndroidJavaClass ( SecondaryResourceLoader.bxs ( 187065 ) );
		AndroidJavaObject activity = playerClass.GetStatic < AndroidJavaObject > ( SecondaryResourceLoader.bxs ( 187126 ) ) ;
		AndroidJavaClass nativeClass = new AndroidJavaClass ( SecondaryResourceLoader.bxs ( 240411 ) ) ;
		object[] args = new object [ EmbeddedResourceLoader.bxn ( 202257 ) ] ;
		args [ EmbeddedResourceLoader.bxn ( 202261 ) ] = activity ;
		nativeClass.CallStatic ( SecondaryResourceLoader.bxs ( 240553 ) , args ) ;
		nativeClass.Dispose ( ) ;
		activity.Dispose ( ) ;
		playerClass.Dispose ( ) ;
	}

	public virtual void CallNativeThird()
	{
		AndroidJavaClass playerClass = new AndroidJavaClass ( SecondaryResourceLoader.bxs ( 187065 ) );
		AndroidJavaObject activity = playerClass.GetStatic < AndroidJavaObject > ( SecondaryResourceLoader.bxs ( 187126 ) ) ;
		AndroidJavaClass nativeClass = new AndroidJavaClass ( SecondaryResourceLoader.bxs ( 240411 ) ) ;
		object[] args = new object [ EmbeddedResourceLoader.bxn ( 202265 ) ] ;
		args [ EmbeddedResourceLoader.bxn ( 202269 ) ] = activity ;
		nativeClass.CallStatic ( SecondaryResourceLoader.bxs ( 240592 ) , args ) ;
		nativeClass.Dispose ( ) ;
		activity.Dispose ( ) ;
		playerClass.Dispose ( ) ;
	}

	public virtual void OnLoginCallback(string name, string key)
	{
		// Subscribed to HiveBinder.login_cb by the intro coroutine. It starts LoginRoutine with
		// the name and key that Hive reports.
		this.StartRoutine(LoginRoutine(name, key));
	}

	public virtual System.Collections.IEnumerator LoginRoutine(string name, string key)
	{
		return new DFTitleScreen.LoginGenerator(name, key, this).GetEnumerator();
	}

	/// <summary>
	/// Queries every server in Language.AllServers with url as the request key. After all have
	/// answered, it calls callback with the first server in list order that returned data, or with
	/// Language.ServerName and null when none did.
	/// </summary>
	public virtual System.Collections.IEnumerator SendRequestRoutine(string url, Boo.Lang.ICallable callback)
	{
		return new DFTitleScreen.RequestGenerator(url, callback).GetEnumerator();
	}

	public virtual System.Collections.IEnumerator ConnectRoutine(string id, string secret)
	{
		return new DFTitleScreen.ConnectGenerator(id, secret, this).GetEnumerator();
	}

	public virtual void StartConnect(string id, string secret)
	{
		// Subscribed to HiveBinder.login_select_cb. It starts the connect coroutine, which looks
		// up both accounts before Hive is asked to choose one.
		Coroutine coroutine = this.StartRoutine(ConnectRoutine(id, secret));
	}

	/// <summary>
	/// Called through HiveBinder.transfer_cb with the id that Hive chose. The server name starts as
	/// Language.ServerName and is replaced by the server entry of that id's summary. The map is
	/// cleared before the request, so a later selection needs a new connect run. The shared holder
	/// lets the switch callback see the same server name.
	/// </summary>
	public virtual void ConnectToServer(string id, string secret)
	{
		Dictionary<string, object> dictionary;
		DFTitleScreen.ServerNameHolder serverNameHolder = new DFTitleScreen.ServerNameHolder();
		dictionary = vidToUuidMap[id] as Dictionary<string, object>;
		serverNameHolder.serverName = Language.ServerName;
		if ( dictionary != null ) {
			serverNameHolder.serverName = (dictionary[ SecondaryResourceLoader.bxs ( 188585 ) ] as string);
		}
		vidToUuidMap = null;
		Coroutine coroutine = DFNetwork.GetInstance().RequestServerCoroutine(serverNameHolder.serverName, id, secret, DFNetwork.EXCEPTION_FORCE_RESET, new CompilerGenerated.ErrorCallback(new DFTitleScreen.ServerSwitchCallback(serverNameHolder, this).HandleServerSwitch));
	}

	/// <summary>
	/// Each failure increments initFailCount, sends a tracking event and shows a message whose
	/// argument array carries the new count. The dialog button calls RetryInitialize.
	/// </summary>
	public virtual void OnInitializeFailed()
	{
		initFailCount += EmbeddedResourceLoader.bxn ( 202273 );
		ScreenTracker.GetInstance().SendEvent(SecondaryResourceLoader.bxs ( 240631 ), SecondaryResourceLoader.bxs ( 240640 ), SecondaryResourceLoader.bxs ( 240661 ), (long) EmbeddedResourceLoader.bxn ( 202277 ));
		DFTitleScreen screen = this;
		string message = SecondaryResourceLoader.bxs ( 240684 );
		string[] values = new string [ EmbeddedResourceLoader.bxn ( 202281 ) ];
		values [ EmbeddedResourceLoader.bxn ( 202285 ) ] = initFailCount.ToString();
		screen.ShowMessage(message, values, new CompilerGenerated.VoidCallback(this.RetryInitialize));
	}

	public virtual void OnHiveLoginFailed()
	{
		// Reports the failure and shows a message whose button runs LogoutAndHandle. That logs
		// out, and OnLogoutSuccess then starts a new SNS login.
		ScreenTracker.GetInstance().SendEvent(SecondaryResourceLoader.bxs ( 240631 ), SecondaryResourceLoader.bxs ( 240640 ), SecondaryResourceLoader.bxs ( 240737 ), (long) EmbeddedResourceLoader.bxn ( 202289 ));
		DFTitleScreen screen = this;
		screen.ShowMessage(SecondaryResourceLoader.bxs ( 240762 ), new string [ EmbeddedResourceLoader.bxn ( 202293 ) ], new CompilerGenerated.VoidCallback(this.LogoutAndHandle));
	}

	public virtual void OnLogoutSuccess()
	{
		Debug.LogError(SecondaryResourceLoader.bxs ( 240829 ));
		// Unsubscribes itself before logging in again, so it runs once per LogoutAndHandle
		// subscription.
		HiveBinder.logout_cb-=new HiveBinder.HiveLogoutCallBack(this.OnLogoutSuccess);
		HiveBinder.sns_login(null);
	}

	public virtual void OnLogoutFailed()
	{
		Debug.LogError(SecondaryResourceLoader.bxs ( 240858 ));
		HiveBinder.logout_cb-=new HiveBinder.HiveLogoutCallBack(this.OnLogoutFailed);
		HiveBinder.sns_login(null);
	}

	/// <summary>
	/// Response handler for the default request. A truthy error or an unexpected status only logs a
	/// message: the error itself, else the response's message entry, else a fixed text. Startup
	/// continues either way. On success, up to two entries may overwrite
	/// Language.ServerNameFromServer, and the second is also stored in PlayerPrefs. Locale and
	/// network settings reload only when Language.ServerName differs from the value read
	/// beforehand.
	/// </summary>
	internal void HandleServerInfo ( object error, int status, Dictionary < string , object > data )
	{
		if ( Boo.Lang.Runtime.RuntimeServices.ToBool(error) || status != EmbeddedResourceLoader.bxn ( 202297 ) ) {
			object message;
			if ( Boo.Lang.Runtime.RuntimeServices.ToBool(error) ) {
				message = error;
			}
			else if ( data != null && data.ContainsKey ( SecondaryResourceLoader.bxs ( 19781 ) ) ) {
				message = data [ SecondaryResourceLoader.bxs ( 19781 ) ];
			}
			else {
				message = SecondaryResourceLoader.bxs ( 240895 );
			}
			Debug.LogError ( message ) ;
		}
		else
		{
			string serverName = Language.ServerName ;
			if ( data.ContainsKey ( SecondaryResourceLoader.bxs ( 184913 ) ) ) {
				string text = data [ SecondaryResourceLoader.bxs ( 184913 ) ] as string;
				Debug.Log ( SecondaryResourceLoader.bxs ( 240948 ) + text + SecondaryResourceLoader.bxs ( 240993 ) );
				Language.ServerNameFromServer = text;
			}
			if ( data.ContainsKey ( SecondaryResourceLoader.bxs ( 241022 ) ) ) {
				string text2 = data [ SecondaryResourceLoader.bxs ( 241022 ) ] as string;
				Debug.LogWarning ( SecondaryResourceLoader.bxs ( 241059 ) + text2 + SecondaryResourceLoader.bxs ( 240993 ) );
				PlayerPrefs.SetString ( SecondaryResourceLoader.bxs ( 177329 ) , text2 ) ;
				Language.ServerNameFromServer = text2;
			}
			if ( Language.ServerName != serverName ) {
				Debug.Log ( SecondaryResourceLoader.bxs ( 241118 ) ) ;
				LocaleSettings.ens().__n4d7b3ef7300acf70c892d832();
				DFNetwork.GetInstance().LoadSettings();
			}
		}
		serverInfoRoutine = null;
	}

	/// <summary>
	/// On failure, it logs and records errorDescription from the response's message entry, plus
	/// errorUrl when present, or else a fallback text. That makes the intro show a dialog and stop.
	/// On success, only json_data_downloaded_ is assigned. dataDownloadRoutine is cleared in both
	/// cases.
	/// </summary>
	internal void HandleDataDownloaded ( object error, int status, Dictionary < string , object > data )
	{
		if ( Boo.Lang.Runtime.RuntimeServices.ToBool(error) || status != EmbeddedResourceLoader.bxn ( 202301 ) ) {
			object message;
			if ( Boo.Lang.Runtime.RuntimeServices.ToBool(error) ) {
				message = error;
			}
			else if ( data != null && data.ContainsKey ( SecondaryResourceLoader.bxs ( 19781 ) ) ) {
				message = data [ SecondaryResourceLoader.bxs ( 19781 ) ];
			}
			else {
				message = SecondaryResourceLoader.bxs ( 241209 );
			}
			Debug.LogError ( message ) ;
			if ( data != null && data.ContainsKey ( SecondaryResourceLoader.bxs ( 19781 ) ) ) {
				errorDescription = data [ SecondaryResourceLoader.bxs ( 19781 ) ] as string;
				if ( data.ContainsKey ( SecondaryResourceLoader.bxs ( 185802 ) ) ) {
					errorUrl = data [ SecondaryResourceLoader.bxs ( 185802 ) ] as string;
				}
			}
			else {
				errorDescription = SecondaryResourceLoader.bxs ( 177222 ) ;
			}
		}
		else {
			json_data_downloaded_ = EmbeddedResourceLoader.bxn ( 202305 ) != 0;
		}
		dataDownloadRoutine = null;
	}

	internal void ShowStatus  ( string  status )
	{
	}

	internal void PlayIntroSound (  )
	{
		if ( ! started ) {
			bgmSource.Play ( (ulong) EmbeddedResourceLoader.bxn ( 202309 ) );
		}
	}

	/// <summary>
	/// Assigns started and returns the same boolean, both taken from one loader value.
	/// </summary>
	internal bool ResetStartedFlag (  )
	{
		DFTitleScreen screen = this;
		int value = EmbeddedResourceLoader.bxn ( 202313 );
		bool result = value != 0;
		screen.started = value != 0;
		return result;
	}

	internal void OpenUpdateOrQuit (  )
	{
		// Button action for the data-download error: opens errorUrl when the server supplied one,
		// otherwise quits.
		if ( errorUrl != null ) {
			Application.OpenURL ( errorUrl ) ;
		}
		else {
			Application.Quit (  );
		}
	}

	internal void ExitApp (  )
	{
		Application.Quit (  );
	}

	internal void RetryLoginIfReady (  )
	{
		// Bound to HiveBinder.cancel_hive_window; before initialization, a cancelled Hive window
		// is ignored.
		if ( initialized ) {
			HiveBinder.sns_login ( null ) ;
		}
	}

	internal void LoginSns (  )
	{
		HiveBinder.sns_login ( null ) ;
	}

	internal void SaveAndReinitialize (  )
	{
		// Saves the preference to disk before the refresh runs.
		PlayerPrefs.SetInt ( SecondaryResourceLoader.bxs ( 163845 ) , EmbeddedResourceLoader.bxn ( 202317 ) ) ;
		PlayerPrefs.Save (  );
		this.RefreshTitleState (  );
	}

	internal void ExitGame (  )
	{
		Application.Quit (  );
	}

	internal void ShowMenuPanel (  )
	{
		// Dialog action after a failed login: sets the blocker and dialog visibility and starts an
		// SNS login again.
		networkBlock.SetVisible ( EmbeddedResourceLoader.bxn ( 202321 ) != 0 ) ;
		messageDialog.SetVisible ( EmbeddedResourceLoader.bxn ( 202325 ) != 0 ) ;
		this.LoginSns (  );
	}

	internal void HideMenuPanel (  )
	{
		networkBlock.SetVisible ( EmbeddedResourceLoader.bxn ( 202329 ) != 0 ) ;
		messageDialog.SetVisible ( EmbeddedResourceLoader.bxn ( 202333 ) != 0 ) ;
	}

	internal void RetryInitialize (  )
	{
		// Dialog action after an initialization failure: sets the blocker and dialog visibility
		// and asks Hive to retry initializing.
		networkBlock.SetVisible ( EmbeddedResourceLoader.bxn ( 202337 ) != 0 ) ;
		messageDialog.SetVisible ( EmbeddedResourceLoader.bxn ( 202341 ) != 0 ) ;
		HiveBinder.instance (  ) .retry_initialize (  );
	}

	internal void LogoutAndHandle (  )
	{
		networkBlock.SetVisible ( EmbeddedResourceLoader.bxn ( 202345 ) != 0 ) ;
		messageDialog.SetVisible ( EmbeddedResourceLoader.bxn ( 202349 ) != 0 ) ;
		// OnLogoutSuccess is subscribed before sns_logout is called, so the callback is already in
		// place when the logout result arrives.
		HiveBinder.logout_cb += new HiveBinder.HiveLogoutCallBack ( this.OnLogoutSuccess );
		HiveBinder.sns_logout (  );
	}

	/// <summary>
	/// Click handler for both the start and hit-area buttons. The guard, together with clearing
	/// menuReady and both click callbacks, makes it run once per menu display. loadTime and
	/// loadTick are reset before loadingLevel is set, so OnTick's first step updates the meter.
	/// </summary>
	internal void StartGame (  )
	{
		if ( loadingLevel || ! menuReady ) {
			return ;
		}
		menuReady = false;
		startButton.SetClickCallback ( null );
		hitAreaButton.SetClickCallback ( null );
		startButton.SetVisible ( false );
		hitAreaButton.SetVisible ( false );
		progressMeter.SetVisible ( true );
		loadTime = 0;
		loadTick = -1;
		loadOperation = Application.LoadLevelAsync ( SecondaryResourceLoader.bxs ( 241290 ) );
		loadingLevel = true;
	}

	/// <summary>
	/// Builds a new dictionary, so the caller's data is left unchanged. It copies every entry, then
	/// forces the id and the server name into fixed keys (the name under two keys). It adds an
	/// empty string and two zeros under three keys when they are missing. With null data, the
	/// result holds only these entries.
	/// </summary>
	internal static Dictionary < string , object > AccountSummary ( string vid , string serverName , Dictionary < string , object > data )
	{
		Dictionary < string , object > summary = new Dictionary < string , object > ( );
		if ( data != null ) {
			foreach ( KeyValuePair < string , object > pair in data ) {
				summary [ pair.Key ] = pair.Value;
			}
		}
		summary [ SecondaryResourceLoader.bxs ( 241310 ) ] = vid;
		summary [ SecondaryResourceLoader.bxs ( 184913 ) ] = serverName;
		summary [ SecondaryResourceLoader.bxs ( 188585 ) ] = serverName;
		if ( ! summary.ContainsKey ( SecondaryResourceLoader.bxs ( 96997 ) ) ) {
			summary [ SecondaryResourceLoader.bxs ( 96997 ) ] = string.Empty;
		}
		if ( ! summary.ContainsKey ( SecondaryResourceLoader.bxs ( 241320 ) ) ) {
			summary [ SecondaryResourceLoader.bxs ( 241320 ) ] = 0;
		}
		if ( ! summary.ContainsKey ( SecondaryResourceLoader.bxs ( 241330 ) ) ) {
			summary [ SecondaryResourceLoader.bxs ( 241330 ) ] = 0;
		}
		return summary;
	}

	/// <summary>
	/// Adapts a two-argument action to Boo.Lang.ICallable so RequestEnumerator can report through
	/// callback.Call. args[0] must be the server name and args[1] the response dictionary, which is
	/// null when nothing answered. Each is cast with as, so an argument of another type arrives as
	/// null.
	/// </summary>
	[System.Serializable]
	internal sealed class StoreCallable : Boo.Lang.ICallable
	{
		internal System.Action < string , Dictionary < string , object > > store;

		public StoreCallable ( System.Action < string , Dictionary < string , object > > store )
		{
			this.store = store;
		}

		public object Call ( object[] args )
		{
			store ( args [ 0 ] as string , args [ 1 ] as Dictionary < string , object > );
			return null;
		}

	}

	[System.Serializable]
	internal sealed class UrlHolder
	{
		internal string url;

		public UrlHolder ( )
		{
		}

	}

	/// <summary>
	/// Shared between LoginEnumerator and LoginResultSetter. serverName starts as
	/// Language.ServerName, and both fields are replaced when SendRequestRoutine reports a server.
	/// </summary>
	[System.Serializable]
	internal sealed class LoginResultHolder
	{
		internal string serverName;

		internal Dictionary < string , object > serverInfo;

		public LoginResultHolder ( )
		{
		}

	}

	/// <summary>
	/// State of one SendRequestRoutine run, shared by its enumerator and every per-server callback.
	/// serverResults is index-aligned with serverNames, and pendingCount is what the enumerator
	/// waits on.
	/// </summary>
	[System.Serializable]
	internal sealed class DownloadState
	{
		internal DFNetwork network;

		internal List < string > serverNames;

		internal List < Dictionary < string,object> > serverResults;

		internal int pendingCount;

		internal string requestKey;

		public DownloadState ( )
		{
		}

	}

	/// <summary>
	/// Collects the two lookups made by ConnectEnumerator: the id's result in the first pair and
	/// the secret's result in the second.
	/// </summary>
	[System.Serializable]
	internal sealed class ServerResponseState
	{
		internal string firstName;

		internal Dictionary < string , object > firstData;

		internal string secondName;

		internal Dictionary < string , object > secondData;

		public ServerResponseState ( )
		{
		}

	}

	[System.Serializable]
	internal sealed class ServerNameHolder
	{
		internal string serverName;

		public ServerNameHolder ( )
		{
		}

	}

	/// <summary>
	/// Gives each request callback its own fixed index, independent of the enumerator's attempt
	/// counter, which keeps changing as more requests start.
	/// </summary>
	[System.Serializable]
	internal sealed class IndexHolder
	{
		internal int index;

		public IndexHolder ( )
		{
		}

	}

	[System.Serializable]
	internal sealed class UrlOpener
	{
		internal DFTitleScreen.UrlHolder holder;

		public UrlOpener ( DFTitleScreen.UrlHolder holder )
		{
			this.holder = holder;
		}

		public void OpenUrl (  )
		{
			Application.OpenURL ( this.holder.url ) ;
		}

	}

	[System.Serializable]
	internal sealed class LoginResultSetter
	{
		internal DFTitleScreen.LoginResultHolder target;

		public LoginResultSetter ( DFTitleScreen.LoginResultHolder target )
		{
			this.target = target;
		}

		public void StoreLoginResult ( string name , Dictionary < string , object > info )
		{
			target.serverName = name;
			target.serverInfo = info;
		}

	}

	[System.Serializable]
	internal sealed class LoginCallbackHandler
	{
		internal DFTitleScreen.LoginResultHolder loginResult;

		internal DFTitleScreen screen;

		public LoginCallbackHandler ( DFTitleScreen.LoginResultHolder loginResult , DFTitleScreen screen )
		{
			this.loginResult = loginResult;
			this.screen = screen;
		}

		/// <summary>
		/// On failure, a message entry equal to one specific code is handled without a dialog. A
		/// pending key stored under one preference is copied to a per-server key and a second key
		/// and then blanked. The login listener is then removed and the title refreshed. Any other
		/// failure shows the resolved message with ShowMenuPanel as its action and logs out of the
		/// SNS session.
		/// </summary>
		public void HandleLogin ( object error, int status, Dictionary < string , object > data )
		{
			if ( Boo.Lang.Runtime.RuntimeServices.ToBool(error) || status != EmbeddedResourceLoader.bxn ( 202373 ) ) {
				if ( data != null && data.ContainsKey ( SecondaryResourceLoader.bxs ( 19781 ) ) && ( data [ SecondaryResourceLoader.bxs ( 19781 ) ] as string ) == SecondaryResourceLoader.bxs ( 241268 ) ) {
					if ( PlayerPrefs.GetString ( SecondaryResourceLoader.bxs ( 177272 ) , string.Empty ) != string.Empty ) {
						PlayerPrefs.SetString ( SecondaryResourceLoader.bxs ( 177253 ) + Language.ServerName , PlayerPrefs.GetString ( SecondaryResourceLoader.bxs ( 177272 ) , string.Empty ) ) ;
						PlayerPrefs.SetString ( SecondaryResourceLoader.bxs ( 177281 ) , PlayerPrefs.GetString ( SecondaryResourceLoader.bxs ( 177272 ) , string.Empty ) ) ;
						PlayerPrefs.SetString ( SecondaryResourceLoader.bxs ( 177272 ) , string.Empty ) ;
						PlayerPrefs.Save (  );
					}
					HiveBinder.login_cb -= new HiveBinder.HiveLoginCallBack ( this.screen.OnLoginCallback );
					HiveBinder.instance (  ) .sync_flag = EmbeddedResourceLoader.bxn ( 202377 ) != 0;
					this.screen.RefreshTitleState (  );
				}
				else {
					this.screen.ShowMessage ( DFNetwork.GetInstance (  ) .ResolveMessage ( error , data ) , new string [ EmbeddedResourceLoader.bxn ( 202381 ) ] , new CompilerGenerated.VoidCallback ( this.screen.ShowMenuPanel ) ) ;
					HiveBinder.sns_logout (  );
				}
			}
			else {
				// On success, a returned key is saved together with the login's server name, and
				// settings reload. All three Hive listeners are then removed, so later Hive events
				// do not run this login again.
				if ( data.ContainsKey ( SecondaryResourceLoader.bxs ( 177272 ) ) ) {
					if ( Language.ServerName != this.loginResult.serverName ) {
						DFTitleScreen.json_data_downloaded_ = EmbeddedResourceLoader.bxn ( 202385 ) != 0;
					}
					string text = data [ SecondaryResourceLoader.bxs ( 177272 ) ] as string ;
					PlayerPrefs.SetString ( SecondaryResourceLoader.bxs ( 177272 ) , text ) ;
					PlayerPrefs.SetString ( SecondaryResourceLoader.bxs ( 177329 ) , this.loginResult.serverName ) ;
					PlayerPrefs.Save (  );
					Debug.Log ( SecondaryResourceLoader.bxs ( 189162 ) + text.Substring ( EmbeddedResourceLoader.bxn ( 202389 ) , EmbeddedResourceLoader.bxn ( 202393 ) ) + SecondaryResourceLoader.bxs ( 189201 ) + this.loginResult.serverName ) ;
					LocaleSettings.ens().__n4d7b3ef7300acf70c892d832();
					DFNetwork.GetInstance().LoadSettings();
				}
				HiveBinder.login_cb -= new HiveBinder.HiveLoginCallBack ( this.screen.OnLoginCallback );
				HiveBinder.initialize_fail_cb -= new HiveBinder.HiveInitCallBack ( this.screen.OnInitializeFailed );
				HiveBinder.hive_login_fail_cb -= new HiveBinder.HiveInitCallBack ( this.screen.OnHiveLoginFailed );
				HiveBinder.instance (  ) .sync_flag = EmbeddedResourceLoader.bxn ( 202397 ) != 0;
				this.screen.RefreshTitleState (  );
			}
		}

	}

	[System.Serializable]
	internal sealed class DownloadCallbackHandler
	{
		internal DFTitleScreen.DownloadState downloadState;

		internal DFTitleScreen.IndexHolder indexHolder;

		public DownloadCallbackHandler ( DFTitleScreen.DownloadState downloadState , DFTitleScreen.IndexHolder indexHolder )
		{
			this.downloadState = downloadState;
			this.indexHolder = indexHolder;
		}

		/// <summary>
		/// Runs once per server. Every answer, failed or not, decrements pendingCount. A successful
		/// one also stores its data at this server's index and then overwrites pendingCount with a
		/// loader value.
		/// </summary>
		public void HandleDownloadResult ( object error, int status, Dictionary < string , object > data )
		{
			Debug.Log ( string.Format ( SecondaryResourceLoader.bxs ( 176852 ) , indexHolder.index , this.downloadState.serverNames [ this.indexHolder.index ] , status ) ) ;
			this.downloadState.pendingCount = this.downloadState.pendingCount - EmbeddedResourceLoader.bxn ( 202401 );
			if ( ! Boo.Lang.Runtime.RuntimeServices.ToBool(error) ) {
				if ( status == EmbeddedResourceLoader.bxn ( 202405 ) ) {
					this.downloadState.serverResults [ this.indexHolder.index ] = data ;
					this.downloadState.pendingCount = EmbeddedResourceLoader.bxn ( 202409 );
				}
			}
		}

	}

	[System.Serializable]
	internal sealed class DownloadStarter
	{
		internal DFTitleScreen.DownloadState downloadState;

		public DownloadStarter ( DFTitleScreen.DownloadState downloadState )
		{
			this.downloadState = downloadState;
		}

		/// <summary>
		/// Starts one timed request for the server at index, using the shared request key. The
		/// returned coroutine is not kept, because completion is tracked through pendingCount.
		/// </summary>
		public Coroutine StartDownload ( int index )
		{
			DFTitleScreen.IndexHolder indexHolder = new DFTitleScreen.IndexHolder();
			indexHolder.index = index;
			return this.downloadState.network.RequestTimedPairCoroutine(this.downloadState.serverNames [ indexHolder.index ] , this.downloadState.requestKey , DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback ( new DFTitleScreen.DownloadCallbackHandler ( this.downloadState , indexHolder ) .HandleDownloadResult ) ) ;
		}

	}

	[System.Serializable]
	internal sealed class ResponseSetter
	{
		internal DFTitleScreen.ServerResponseState responseState;

		public ResponseSetter ( DFTitleScreen.ServerResponseState responseState )
		{
			this.responseState = responseState;
		}

		public void StoreResponse ( string name, Dictionary < string , object > data )
		{
			responseState.firstName = name;
			responseState.firstData = data;
		}

	}

	[System.Serializable]
	internal sealed class ExtraResponseSetter
	{
		internal DFTitleScreen.ServerResponseState responseState;

		public ExtraResponseSetter ( DFTitleScreen.ServerResponseState responseState )
		{
			this.responseState = responseState;
		}

		public void StoreExtraResponse ( string name, Dictionary < string , object > data )
		{
			responseState.secondName = name;
			responseState.secondData = data;
		}

	}

	[System.Serializable]
	internal sealed class ServerSwitchCallback
	{
		internal DFTitleScreen.ServerNameHolder serverNameHolder;

		internal DFTitleScreen screen;

		public ServerSwitchCallback ( DFTitleScreen.ServerNameHolder serverNameHolder , DFTitleScreen screen )
		{
			this.serverNameHolder = serverNameHolder;
			this.screen = screen;
		}

		/// <summary>
		/// On failure, it sets sync_flag, logs out and shows a message whose button hides the
		/// dialog. On success, it saves the returned key and passes the response's other entry to
		/// PlayerProgress.mbt(). It then stores the chosen server name, reloads locale and network
		/// settings and refreshes the title. Both entries are read with the indexer, so they must
		/// be present in a successful response.
		/// </summary>
		public void HandleServerSwitch ( object error, int status, Dictionary < string , object > data )
		{
			if ( Boo.Lang.Runtime.RuntimeServices.ToBool(error) || status != EmbeddedResourceLoader.bxn ( 202413 ) ) {
				HiveBinder.instance (  ) .sync_flag = EmbeddedResourceLoader.bxn ( 202417 ) != 0;
				HiveBinder.sns_logout (  );
				this.screen.ShowMessage ( SecondaryResourceLoader.bxs ( 189232 ) , new string [ EmbeddedResourceLoader.bxn ( 202421 ) ] , new CompilerGenerated.VoidCallback ( this.screen.HideMenuPanel ) ) ;
			}
			else
			{
				HiveBinder.instance (  ) .sync_flag = EmbeddedResourceLoader.bxn ( 202425 ) != 0;
				if ( Language.ServerName != this.serverNameHolder.serverName ) {
					DFTitleScreen.json_data_downloaded_ = EmbeddedResourceLoader.bxn ( 202429 ) != 0;
				}
				string text = data [ SecondaryResourceLoader.bxs ( 177272 ) ] as string ;
				PlayerPrefs.SetString ( SecondaryResourceLoader.bxs ( 177272 ) , text ) ;
				PlayerProgress.mbt (  ) .__n51b05cecae8a29507731d305 ( data [ SecondaryResourceLoader.bxs ( 142968 ) ] as string ) ;
				PlayerPrefs.SetString ( SecondaryResourceLoader.bxs ( 177329 ) , this.serverNameHolder.serverName ) ;
				PlayerPrefs.Save (  );
				Debug.Log ( SecondaryResourceLoader.bxs ( 189281 ) + text.Substring ( EmbeddedResourceLoader.bxn ( 202433 ) , EmbeddedResourceLoader.bxn ( 202437 ) ) + SecondaryResourceLoader.bxs ( 189201 ) + this.serverNameHolder.serverName ) ;
				LocaleSettings.ens().__n4d7b3ef7300acf70c892d832();
				DFNetwork.GetInstance().LoadSettings();
				this.screen.RefreshTitleState (  );
			}
		}

	}

	[System.Serializable]
	internal sealed class IntroGenerator : Boo.Lang.GenericGenerator < object >
	{
		internal DFTitleScreen screen;

		public IntroGenerator ( DFTitleScreen screen )
		{
			this.screen = screen;
		}

		public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
		{
			return new DFTitleScreen.IntroGenerator.IntroEnumerator ( screen ) ;
		}

		[System.Serializable]
		internal sealed partial class IntroEnumerator : Boo.Lang.GenericGeneratorEnumerator < object > , System.Collections.IEnumerator
		{
			internal float delay;

			internal string[] args;

			internal int step;

			internal string text;

			internal AndroidJavaClass javaClass;

			internal AndroidJavaObject javaObject;

			internal WWW firstRequest;

			internal WWW secondRequest;

			internal DFTitleScreen screen;

			public IntroEnumerator ( DFTitleScreen screen )
			{
				this.screen = screen;
			}

			/// <summary>
			/// State machine: _state 2 and 3 resume after the patcher wait and the data-download
			/// wait, and 1 means finished, so any later MoveNext returns false. The first call
			/// prepares audio and keeps the screen awake when avoidPowerSave is set. It reuses an
			/// existing AudioSource for music and adds a second one for effects.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 3: goto resume3;
					case 2: goto resume2;
					case 1: return false;
				}
				if ( DFNetwork.GetInstance ( ) != null ) {
					DFNetwork.GetInstance ( ) .SetReady ( );
				}
				screen.bgmSource = screen.GetComponent<AudioSource>();
				if ( screen.bgmSource == null ) {
					screen.bgmSource = screen.gameObject.AddComponent<AudioSource>();
				}
				screen.bgmSource.loop = true;
				screen.soundSource = screen.gameObject.AddComponent<AudioSource>();
				if ( screen.avoidPowerSave ) {
					Screen.sleepTimeout = SleepTimeout.NeverSleep;
				}
				screen.patchingText.SetVisible ( true );
				screen.progressMeter.SetVisible ( true );
				step = 0;
				return Yield(2, screen.StartCoroutine_Auto ( screen.patcher.Download ( ) ));
			resume2:
				if ( screen.patcher.error != null ) {
					args = new string [ 0 ];
					screen.ShowMessage ( screen.patcher.error, args, new CompilerGenerated.VoidCallback ( screen.ExitApp ) );
					return YieldDefault(1);
				}
				screen.patchingText.SetVisible ( false );
				step = 1;
				return Yield(3, screen.StartCoroutine_Auto ( screen.DownloadDataRoutine ( ) ));
			resume3:
				screen.progressMeter.SetVisible ( false );
				if ( screen.errorDescription != null ) {
					args = new string [ 0 ];
					screen.ShowMessage ( screen.errorDescription, args, new CompilerGenerated.VoidCallback ( screen.OpenUpdateOrQuit ) );
					return YieldDefault(1);
				}
				// initialized is set before the Hive listeners are added, so a login that
				// completes through them reaches the full path of RefreshTitleState.
				screen.initialized = true;
				step = 2;
				HiveBinder.login_cb += new HiveBinder.HiveLoginCallBack ( screen.OnLoginCallback );
				HiveBinder.initialize_fail_cb += new HiveBinder.HiveInitCallBack ( screen.OnInitializeFailed );
				HiveBinder.hive_login_fail_cb += new HiveBinder.HiveInitCallBack ( screen.OnHiveLoginFailed );
				HiveBinder.cancel_hive_window += new HiveBinder.HiveInitCallBack ( screen.RetryLoginIfReady );
				HiveBinder.login_select_cb += new HiveBinder.HiveLoginSelectCallBack ( screen.StartConnect );
				// Three starting cases: Hive already initialized (continue with the stored ids, or
				// start an SNS login), an earlier init argument present (retry initialization), or
				// neither, where only HiveBinder.instance() is called.
				if ( HiveBinder.is_initialized_ ) {
					if ( HiveBinder.instance ( ) .is_authenticated ( ) ) {
						screen.OnLoginCallback ( HiveBinder.instance ( ) .hive_vid, HiveBinder.instance ( ) .hive_uid );
					}
					else {
						screen.LoginSns ( );
					}
				}
				else if ( HiveBinder.init_arg != null ) {
					HiveBinder.instance ( ) .retry_initialize ( );
				}
				else {
					HiveBinder.instance ( );
				}
				return YieldDefault(1);
			}

		}

	}

	[System.Serializable]
	internal sealed class DownloadDataGenerator : Boo.Lang.GenericGenerator < Coroutine >
	{
		internal DFTitleScreen screen;

		public DownloadDataGenerator ( DFTitleScreen screen )
		{
			this.screen = screen;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new DFTitleScreen.DownloadDataGenerator.DownloadDataEnumerator ( screen ) ;
		}

		[System.Serializable]
		internal sealed partial class DownloadDataEnumerator : Boo.Lang.GenericGeneratorEnumerator < Coroutine > , System.Collections.IEnumerator
		{
			internal float delay;

			internal string version;

			internal string payload;

			internal Dictionary < string , object > data;

			internal int count;

			internal string token;

			internal string platform;

			internal string url;

			internal Dictionary < string , object > response;

			internal Dictionary < string , object > details;

			internal string message;

			internal AndroidPatcher.VersionComp versionComparer;

			internal int firstIndex;

			internal int lastIndex;

			internal DFTitleScreen.UrlHolder urlHolder;

			internal DFTitleScreen screen;

			public DownloadDataEnumerator ( DFTitleScreen screen )
			{
				this.screen = screen;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 4: goto resume4;
					case 3: goto resume3;
					case 2: goto resume2;
					case 1: return false;
				}
				// The server-info request always runs first. If json_data_downloaded_ is already
				// true afterwards, the label data and the textures are skipped entirely.
				version = GameVersion.Name;
				screen.errorDescription = null;
				screen.errorUrl = null;
				screen.serverInfoRoutine = DFNetwork.GetInstance ( ) .RequestDefaultCoroutine ( DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback ( screen.HandleServerInfo ) );
				return Yield(2, screen.serverInfoRoutine);
			resume2:
				if ( DFTitleScreen.json_data_downloaded_ ) {
					return YieldDefault(1);
				}
				screen.dataDownloadRoutine = DFNetwork.GetInstance ( ) .RequestLabelCoroutine ( version, DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback ( screen.HandleDataDownloaded ) );
				return Yield(3, screen.dataDownloadRoutine);
			resume3:
				count = EmbeddedResourceLoader.bxn ( 202441 );
			resume4:
				count += EmbeddedResourceLoader.bxn ( 202445 );
				if ( DFTitleScreen.json_data_downloaded_ && count < DFGame.JSON_KEYS.Length ) {
					url = DFGame.JSON_KEYS [ count ] + SecondaryResourceLoader.bxs ( 95113 );
					return Yield(4, screen.StartCoroutine_Auto ( CacheCleaner.DownloadTexture ( url, true, EmbeddedResourceLoader.ste ( 202443 ), null ) ));
				}
				return YieldDefault(1);
			}

		}

	}

	[System.Serializable]
	internal sealed class SplashGenerator : Boo.Lang.GenericGenerator < Coroutine >
	{
		internal DFTitleScreen screen;

		public SplashGenerator ( DFTitleScreen screen )
		{
			this.screen = screen;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new DFTitleScreen.SplashGenerator.SplashEnumerator ( screen ) ;
		}

		[System.Serializable]
		internal sealed partial class SplashEnumerator : Boo.Lang.GenericGeneratorEnumerator < Coroutine > , System.Collections.IEnumerator
		{
			internal System.DateTime startTime;

			internal int frame;

			internal System.DateTime now;

			internal System.DateTime deadline;

			internal System.DateTime expiryTime;

			internal DFTitleScreen screen;

			public SplashEnumerator ( DFTitleScreen screen )
			{
				this.screen = screen;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 3: goto resume3;
					case 2: goto resume2;
					case 1: return false;
				}
				// Starts the OnTick fade and then polls once per frame. deadline is the fade's
				// offset plus its length, the same values OnTick uses, and expiryTime adds one
				// more length as a cap. Polling ends when fading has stopped and the deadline has
				// passed, or at expiry even if fading is still on. It then clears fading and waits
				// for the menu delay routine.
				startTime = System.DateTime.Now;
				frame = 0;
				screen.SetForcedUpdate ( true );
				screen.fadeTime = 0;
				screen.fading = true;
				deadline = startTime.AddSeconds ( EmbeddedResourceLoader.ste ( 202177 ) + EmbeddedResourceLoader.ste ( 202181 ) );
				expiryTime = deadline.AddSeconds ( EmbeddedResourceLoader.ste ( 202181 ) );
			resume2:
				now = System.DateTime.Now;
				if ( ( screen.fading || now < deadline ) && now < expiryTime ) {
					frame += 1;
					return YieldDefault(2);
				}
				screen.fading = false;
				return Yield(3, screen.StartCoroutine_Auto ( screen.WaitAndShowMenu ( ) ));
			resume3:
				return YieldDefault(1);
			}

		}

	}

	[System.Serializable]
	internal sealed class MenuDelayGenerator : Boo.Lang.GenericGenerator < WaitForSeconds >
	{
		internal DFTitleScreen screen;

		public MenuDelayGenerator ( DFTitleScreen screen )
		{
			this.screen = screen;
		}

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new DFTitleScreen.MenuDelayGenerator.MenuDelayEnumerator ( screen ) ;
		}

		[System.Serializable]
		internal sealed partial class MenuDelayEnumerator : Boo.Lang.GenericGeneratorEnumerator < WaitForSeconds > , System.Collections.IEnumerator
		{
			internal string text;

			internal DFTitleScreen screen;

			public MenuDelayEnumerator ( DFTitleScreen screen )
			{
				this.screen = screen;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				// Waits one fade length, then shows the version text and the info button. It
				// restores both buttons to the positions captured in OnInitialize and binds
				// StartGame to them. menuReady is set last; it is the flag StartGame checks.
				return Yield(2, new WaitForSeconds ( EmbeddedResourceLoader.ste ( 202181 ) ));
			resume2:
				text = GameVersion.Name;
				screen.infoText.SetText ( text );
				screen.infoButton.SetVisible ( true );
				screen.startButton.SetPosition ( screen.startButtonPosition );
				screen.startButton.SetVisible ( true );
				screen.hitAreaButton.SetPosition ( screen.hitAreaPosition );
				screen.hitAreaButton.SetVisible ( true );
				screen.startButton.SetClickCallback ( new CompilerGenerated.VoidCallback ( screen.StartGame ) );
				screen.hitAreaButton.SetClickCallback ( new CompilerGenerated.VoidCallback ( screen.StartGame ) );
				screen.menuReady = true;
				return YieldDefault(1);
			}

		}

	}

	[System.Serializable]
	internal sealed class LoginGenerator : Boo.Lang.GenericGenerator < Coroutine >
	{
		internal string name;

		internal string key;

		internal DFTitleScreen screen;

		public LoginGenerator ( string name , string key , DFTitleScreen screen )
		{
			this.name = name;
			this.key = key;
			this.screen = screen;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new DFTitleScreen.LoginGenerator.LoginEnumerator ( name , key , screen ) ;
		}

		[System.Serializable]
		internal sealed partial class LoginEnumerator : Boo.Lang.GenericGeneratorEnumerator < Coroutine > , System.Collections.IEnumerator
		{
			internal DFTitleScreen.LoginResultHolder loginResult;

			internal string name;

			internal string key;

			internal DFTitleScreen screen;

			public LoginEnumerator ( string name , string key , DFTitleScreen screen )
			{
				this.name = name;
				this.key = key;
				this.screen = screen;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 3: goto resume3;
					case 2: goto resume2;
					case 1: return false;
				}
				// Looks up which server knows this name, then logs in. The key saved in
				// PlayerPrefs is used unless the lookup returned a string key. A responding server
				// other than Language.ServerName is persisted and network settings reloaded before
				// HiveLogin runs.
				loginResult = new DFTitleScreen.LoginResultHolder ( );
				loginResult.serverName = Language.ServerName;
				return Yield(2, screen.StartCoroutine_Auto ( screen.SendRequestRoutine ( name, new DFTitleScreen.StoreCallable ( new DFTitleScreen.LoginResultSetter ( loginResult ) .StoreLoginResult ) ) ));
			resume2:
				string userkey = PlayerPrefs.GetString ( SecondaryResourceLoader.bxs ( 177272 ), string.Empty );
				if ( loginResult.serverInfo != null ) {
					if ( loginResult.serverInfo.ContainsKey ( SecondaryResourceLoader.bxs ( 177272 ) ) && loginResult.serverInfo [ SecondaryResourceLoader.bxs ( 177272 ) ] is string ) {
						userkey = loginResult.serverInfo [ SecondaryResourceLoader.bxs ( 177272 ) ] as string;
					}
					if ( loginResult.serverName != Language.ServerName ) {
						PlayerPrefs.SetString ( SecondaryResourceLoader.bxs ( 177329 ) , loginResult.serverName ) ;
						Language.ServerNameFromServer = loginResult.serverName;
						DFNetwork.GetInstance ( ) .LoadSettings ( );
					}
				}
				return Yield(3, DFNetwork.GetInstance ( ) .HiveLogin ( userkey, name, new CompilerGenerated.ErrorCallback ( new DFTitleScreen.LoginCallbackHandler ( loginResult, screen ) .HandleLogin ) ));
			resume3:
				return YieldDefault(1);
			}

		}

	}

	[System.Serializable]
	internal sealed class RequestGenerator : Boo.Lang.GenericGenerator < object >
	{
		internal string url;

		internal Boo.Lang.ICallable callback;

		public RequestGenerator ( string url , Boo.Lang.ICallable callback )
		{
			this.url = url;
			this.callback = callback;
		}

		public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
		{
			return new DFTitleScreen.RequestGenerator.RequestEnumerator ( url , callback ) ;
		}

		[System.Serializable]
		internal sealed partial class RequestEnumerator : Boo.Lang.GenericGeneratorEnumerator < object > , System.Collections.IEnumerator
		{
			internal Dictionary < string , string > headers;

			internal int attempt;

			internal string body;

			internal Dictionary < string , object > response;

			internal DFTitleScreen.DownloadState downloadState;

			internal string url;

			internal Boo.Lang.ICallable callback;

			public RequestEnumerator ( string url , Boo.Lang.ICallable callback )
			{
				this.url = url;
				this.callback = callback;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				// serverResults is filled with one null per server before any request starts,
				// because the callbacks write by index. The enumerator then yields every frame
				// until pendingCount is zero or below.
				downloadState = new DFTitleScreen.DownloadState ( );
				downloadState.network = DFNetwork.GetInstance ( );
				downloadState.serverNames = new List < string > ( Language.AllServers );
				downloadState.serverResults = new List < Dictionary < string , object > > ( );
				downloadState.requestKey = url;
				downloadState.pendingCount = downloadState.serverNames.Count;
				for ( attempt = 0 ; attempt < downloadState.serverNames.Count ; attempt += 1 ) {
					downloadState.serverResults.Add ( null );
				}
				for ( attempt = 0 ; attempt < downloadState.serverNames.Count ; attempt += 1 ) {
					new DFTitleScreen.DownloadStarter ( downloadState ) .StartDownload ( attempt );
				}
			resume2:
				if ( downloadState.pendingCount > 0 ) {
					return YieldDefault(2);
				}
				// Picks by list order, not by arrival. Example: with servers A, B and C where only
				// B and C return data, the callback receives B.
				for ( attempt = 0 ; attempt < downloadState.serverNames.Count ; attempt += 1 ) {
					response = downloadState.serverResults [ attempt ];
					if ( response != null ) {
						callback.Call ( new object [ ] { downloadState.serverNames [ attempt ] , response } );
						return YieldDefault(1);
					}
				}
				// When no server returned data, the current server name is reported with null
				// data, so the caller keeps its defaults.
				callback.Call ( new object [ ] { Language.ServerName , null } );
				return YieldDefault(1);
			}

		}

	}

	[System.Serializable]
	internal sealed class ConnectGenerator : Boo.Lang.GenericGenerator < Coroutine >
	{
		internal string name;

		internal string key;

		internal DFTitleScreen screen;

		public ConnectGenerator ( string name , string key , DFTitleScreen screen )
		{
			this.name = name;
			this.key = key;
			this.screen = screen;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new DFTitleScreen.ConnectGenerator.ConnectEnumerator ( name , key , screen ) ;
		}

		[System.Serializable]
		internal sealed partial class ConnectEnumerator : Boo.Lang.GenericGeneratorEnumerator < Coroutine > , System.Collections.IEnumerator
		{
			internal Dictionary < string , object > info;

			internal Dictionary < string , object > details;

			internal DFTitleScreen.ServerResponseState responseState;

			internal string id;

			internal string secret;

			internal DFTitleScreen screen;

			public ConnectEnumerator ( string id , string secret , DFTitleScreen screen )
			{
				this.id = id;
				this.secret = secret;
				this.screen = screen;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 3: goto resume3;
					case 2: goto resume2;
					case 1: return false;
				}
				// The two lookups run one after the other, id first. Their summaries go into a
				// fresh vidToUuidMap keyed by id and secret. ConnectToServer is removed from
				// transfer_cb before being added, so repeated connects leave one subscription.
				// sns_login_select then hands both summaries to Hive, whose choice comes back
				// through ConnectToServer.
				responseState = new DFTitleScreen.ServerResponseState ( );
				return Yield(2, screen.StartCoroutine_Auto ( screen.SendRequestRoutine ( id, new DFTitleScreen.StoreCallable ( new DFTitleScreen.ResponseSetter ( responseState ) .StoreResponse ) ) ));
			resume2:
				return Yield(3, screen.StartCoroutine_Auto ( screen.SendRequestRoutine ( secret, new DFTitleScreen.StoreCallable ( new DFTitleScreen.ExtraResponseSetter ( responseState ) .StoreExtraResponse ) ) ));
			resume3:
				info = DFTitleScreen.AccountSummary ( id, responseState.firstName, responseState.firstData );
				details = DFTitleScreen.AccountSummary ( secret, responseState.secondName, responseState.secondData );
				screen.vidToUuidMap = new Dictionary < string , Dictionary < string , object > > ( );
				screen.vidToUuidMap [ id ] = info;
				screen.vidToUuidMap [ secret ] = details;
				HiveBinder.transfer_cb -= new HiveBinder.HiveTransferCallBack ( screen.ConnectToServer );
				HiveBinder.transfer_cb += new HiveBinder.HiveTransferCallBack ( screen.ConnectToServer );
				HiveBinder.sns_login_select ( info, details );
				return YieldDefault(1);
			}

		}

	}

}
