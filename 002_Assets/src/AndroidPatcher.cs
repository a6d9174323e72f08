/*
 * Makes sure the Android expansion (OBB) file for the installed app version is on external storage
 * before the game loads. Awake reads the bundled configs and the package name and version through
 * Android's Java API. Download, run as a coroutine, then uses the VERSION file and the OBB folder
 * to load, patch an older OBB forward, or fetch the whole file. Transfers, hashing and patching
 * run on worker threads or in Java while the coroutine polls each frame and turns the shared
 * doneBytes and totalBytes into progress. Callers watch isDone, error, message and progress.
 */
using UnityEngine;
using System;
using System.IO;
using System.Threading;
using System.Text;
using System.Net.Sockets;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;

public class AndroidPatcher : MonoBehaviour
{
  /// <summary>
  /// Orders version strings numerically, part by part, after dropping a leading v: "v1.2.10"
  /// against "1.2.9" gives 1 because 10 &gt; 9. When one is a prefix of the other the shorter sorts
  /// first, so "1.2" &lt; "1.2.0". A part that is not a number makes int.Parse throw.
  /// </summary>
  public class VersionComp : IComparer<String>
  {
    public int Compare(String a, String b)
    {
      if (a.StartsWith("v"))
        a = a.Substring(1);
      if (b.StartsWith("v"))
        b = b.Substring(1);
      var vas = a.Split('.');
      var vbs = b.Split('.');
      for (int i = 0; i < Mathf.Min(vas.Length, vbs.Length); i++)
      {
        var va = int.Parse(vas[i]);
        var vb = int.Parse(vbs[i]);
        if (va < vb)
          return -1;
        else if (va > vb)
          return 1;
      }
      return vas.Length.CompareTo(vbs.Length);
    }
  }

  /// <summary>
  /// The Java patch routine calls onProgress, onError and onFinish on this proxy by name, so those
  /// names must stay as they are; the calls feed the parent's shared counters and hand the result
  /// string to cb.
  /// </summary>
  public class OnPatchListener : AndroidJavaProxy
  {
    private AndroidPatcher parent;
    private Action<String> cb;

    public OnPatchListener(AndroidPatcher parent, Action<String> cb)
      : base("com.fennofen.dungeonlink.DungeonLinkUtils$OnPatchListener")
    {
      this.parent = parent;
      this.cb = cb;
      // Creating the listener resets the byte counter so the patch's progress starts from zero.
      Interlocked.Exchange(ref parent.doneBytes, 0);
    }

    void onProgress(int done, int total)
    {
      Interlocked.Exchange(ref parent.doneBytes, done);
      Interlocked.Exchange(ref parent.totalBytes, total);
    }

    void onError(int code)
    {
      Debug.LogError("patch error: " + code);
      // The error text is not a checksum, so PatchObb's comparison with the server checksum fails
      // and falls back to a full download.
      cb("error!");
    }

    void onFinish(String md5hash)
    {
      Debug.Log("patch finish: " + md5hash);
      cb(md5hash);
    }
  }

  /// <summary>
  /// Written by worker threads and the Java patch callbacks through Interlocked and read every
  /// frame to compute progress; the polling loops skip the division while totalBytes is 0.
  /// </summary>
  private int doneBytes = 0;
  private int totalBytes = 1;
  private string packageName, expansionFilePath;
  private int versionCode;
  private string versionName;

  private bool useObb = true;
  /// <summary>
  /// Static, so a value set by one instance stays for later ones; it always ends in a slash once
  /// read from the configs.
  /// </summary>
  public static string cdnAddr = null;

  private GoogleAnalyticsV3 ga;

  public bool isDone { get; private set; }
  public string error { get; private set; }
  public string message { get; private set; }
  public float progress { get; private set; }
  public bool isObbUpdateNeeded { get; private set; }

  /// <summary>
  /// Applies settings in layers: the top level first, then the block named server_ plus the server
  /// name, then country_ plus the country unless that equals the server name. Each later layer
  /// overrides earlier keys. Blocks are read recursively, so a nested block may hold its own
  /// server_ or country_ overrides.
  /// </summary>
  void LoadConfigs(Dictionary<string, object> configs)
  {
    if (configs.ContainsKey("use_obb"))
    {
      useObb = (bool)configs["use_obb"];
    }
    if (configs.ContainsKey("cdn_url"))
    {
      cdnAddr = configs["cdn_url"] as string;
      // The trailing slash lets file names be appended directly, as in cdnAddr + "patch.idx".
      if (!cdnAddr.EndsWith("/"))
      {
        cdnAddr += "/";
      }
    }

    var server = Language.ServerName;
    if (configs.ContainsKey("server_" + server))
    {
      LoadConfigs(configs["server_" + server] as Dictionary<string, object>);
    }

    var country = Language.Country;
    if (server != country && configs.ContainsKey("country_" + country))
    {
      LoadConfigs(configs["country_" + country] as Dictionary<string, object>);
    }
  }

  void Awake()
  {
    var ga_obj = GameObject.Find("GAv3");
    if (ga_obj != null)
    {
      ga = ga_obj.GetComponent<GoogleAnalyticsV3>();
    }
    if (ga == null)
    {
      LogE("cannot found Google Analytics");
    }

    var configsAsset = Resources.Load<TextAsset>("configs");
    var configs = JsonReader.Deserialize(configsAsset.text) as Dictionary<string, object>;
    LoadConfigs(configs);

    LogD("use obb: " + useObb);
    // With OBB off nothing else is prepared, and Download finishes at once.
    if (!useObb) return;

    if (cdnAddr == null)
    {
      LogE("No CDN Address!");
      if (ga != null)
      {
        ga.LogEvent(new EventHitBuilder()
          .SetEventCategory("Android Update")
          .SetEventAction("No CDN Address"));
      }
      // error holds a message key; Awake stops here without touching storage.
      error = "err_no_cdn_addr";
      return;
    }
    LogD("cdn url: " + cdnAddr);

    using (var envClass = new AndroidJavaClass("android.os.Environment"))
    {
      if (envClass.CallStatic<String>("getExternalStorageState") != "mounted")
      {
        LogE("No SD card!");
        if (ga != null)
        {
          ga.LogEvent(new EventHitBuilder()
            .SetEventCategory("Android Update")
            .SetEventAction("No SD Card"));
        }
        error = "err_no_sdcard";
        return;
      }

      String sdroot;
      using (var dirFile = envClass.CallStatic<AndroidJavaObject>("getExternalStorageDirectory"))
      {
        sdroot = dirFile.Call<String>("getPath");
      }
      using (var playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
      {
        var context = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
        packageName = context.Call<String>("getPackageName");
        var pi = context
          .Call<AndroidJavaObject>("getPackageManager")
          .Call<AndroidJavaObject>("getPackageInfo", packageName, 0);
        versionCode = pi.Get<int>("versionCode");
        versionName = pi.Get<String>("versionName");
        // OBB files live in Android/obb/<package name> under external storage; the folder is
        // created if it is missing.
        expansionFilePath = String.Format("{0}/{1}/{2}", sdroot, "Android/obb", packageName);
        Directory.CreateDirectory(expansionFilePath);

        var obbFilePath = expansionFilePath + "/" + GetObbFileName();
        LogD(String.Format("obb file path: {0} ({1})", obbFilePath, File.Exists(obbFilePath) ? "is exists" : "is not exists"));
      }
    }

    // A VERSION file found in the OBB folder is moved to persistent data, where Download looks for
    // it.
    if (File.Exists(expansionFilePath + "/VERSION"))
    {
      File.Move(expansionFilePath + "/VERSION", Application.persistentDataPath + "/VERSION");
    }
  }

  /// <summary>
  /// Deleting VERSION makes the next Download verify an existing OBB by checksum or fetch it again.
  /// </summary>
  public void InvalidateVersion()
  {
    var versionFilePath = Application.persistentDataPath + "/VERSION";
    File.Delete(versionFilePath);
  }

  /// <summary>
  /// Resets the public status fields, so it can run again, then picks the next step from local
  /// state. A VERSION matching the app loads. A VERSION for another version patches when that
  /// version's OBB is present and downloads when it is absent or the file is unreadable. Without
  /// VERSION, a current OBB is checked by MD5 against the server and loaded or replaced; with
  /// neither file the OBB is downloaded.
  /// </summary>
  public IEnumerator Download()
  {
    isDone = false;
    error = null;
    progress = 0;
    message = string.Empty;
    isObbUpdateNeeded = false;

    if (!useObb)
    {
      LogD("use obb == false");
      isDone = true;
      yield break;
    }

    string nextState = null;
    var versionFilePath = Application.persistentDataPath + "/VERSION";
    var curVersionCode = 0;
    string curVersionName = null;
    if (File.Exists(versionFilePath))
    {
      try
      {
        string versionContent = File.ReadAllText(versionFilePath);
        // VERSION holds the version code on the first line and the version name on the second; a
        // missing second line or a non-numeric code throws and is handled as a corrupted file.
        curVersionCode = int.Parse(versionContent.Split('\n')[0]);
        curVersionName = versionContent.Split('\n')[1].Trim();
        if (versionCode == curVersionCode && versionName == curVersionName)
        {
          LogD("version matched -> load");
          nextState = "load";
        }
        else
        {
          var oldObbFilePath = expansionFilePath + "/" + GetObbFileName(curVersionCode);
          if (File.Exists(oldObbFilePath))
          {
            LogD("old obb file found -> patch");
            nextState = "patch";
          }
          else
          {
            LogD("no old obb file -> remove version file & download");
            File.Delete(versionFilePath);
            nextState = "download";
          }
        }
      }
      catch (Exception e)
      {
        LogE(e);
        LogD("corrupted version file -> remove version file & download");
        File.Delete(versionFilePath);
        nextState = "download";
        if (ga != null)
        {
          ga.LogEvent(new EventHitBuilder()
            .SetEventCategory("Android Update")
            .SetEventAction("Corrupted VERSION")
            .SetEventLabel(curVersionName)
            .SetEventValue(curVersionCode));
        }
      }
    }
    else
    {
      var obbFilePath = expansionFilePath + "/" + GetObbFileName();

      if (File.Exists(obbFilePath))
      {
        LogD("no version file BUT obb file exists -> compute checksum");
        message = "computing_checksum";

        string serverChecksum = null;

        yield return StartCoroutine(DownloadChecksum(versionName, (String c) => { serverChecksum = c; }));
        if (serverChecksum == null)
        {
          LogE("download server checksum failed: v" + versionName);
          if (ga != null)
          {
            ga.LogEvent(new EventHitBuilder()
              .SetEventCategory("Android Update")
              .SetEventAction("Download Checksum Failed")
              .SetEventLabel(curVersionName));
          }
          error = "err_download";
          yield break;
        }

        string checksum = null;

        yield return StartCoroutine(ComputeChecksum(obbFilePath, (String c) => { checksum = c; }));
        if (checksum == null)
        {
          LogE("compute local checksum failed: " + obbFilePath);
          if (ga != null)
          {
            ga.LogEvent(new EventHitBuilder()
              .SetEventCategory("Android Update")
              .SetEventAction("Compute Checksum Failed")
              .SetEventLabel(curVersionName));
          }
          error = "err_checksum";
          yield break;
        }

        // Only the first checksum.Length characters of the server text are compared, so anything
        // after the 32 hex digits in the .md5 file, such as a newline or a file name, is ignored.
        if (String.Compare(serverChecksum, 0, checksum, 0, checksum.Length) == 0)
        {
          LogD("local obb is up to date -> recover version file & load");
          // Writing VERSION here lets the next run load without hashing the file again.
          File.WriteAllText(Application.persistentDataPath + "/VERSION", versionCode + "\n" + versionName);
          nextState = "load";
        }
        else
        {
          LogD(String.Format("local({0}: v{1}) != server(v{1}) -> remove obb file & download", obbFilePath, versionName));
          File.Delete(obbFilePath);
          nextState = "download";
          if (ga != null)
          {
            ga.LogEvent(new EventHitBuilder()
              .SetEventCategory("Android Update")
              .SetEventAction("Corrupted OBB")
              .SetEventLabel(curVersionName)
              .SetEventValue(curVersionCode));
          }
        }
        
        if (ga != null)
        {
          ga.LogEvent(new EventHitBuilder()
            .SetEventCategory("Android Update")
            .SetEventAction("Missing VERSION")
            .SetEventLabel(curVersionName)
            .SetEventValue(curVersionCode));
        }
      }
      else
      {
        LogD("no version file, no obb file -> download");
        nextState = "download";
        if (ga != null)
        {
          ga.LogEvent(new EventHitBuilder()
            .SetEventCategory("Android Update")
            .SetEventAction("Missing OBB")
            .SetEventLabel(curVersionName)
            .SetEventValue(curVersionCode));
        }
      }
    }

    if (nextState == "load")
    {
      LogD("done -> end of coroutine");
      isDone = true;
    }
    else if (nextState == "download")
    {
      isObbUpdateNeeded = true;
      yield return StartCoroutine(DownloadObb(versionCode, versionName));
    }
    else if (nextState == "patch")
    {
      isObbUpdateNeeded = true;
      yield return StartCoroutine(PatchObb(curVersionCode, curVersionName));
    }
    else
    {
      LogE("nextState = ???");
      error = "err_unknown_state";
      if (ga != null)
      {
        ga.LogEvent(new EventHitBuilder()
          .SetEventCategory("Android Update")
          .SetEventAction("Unknown State Error")
          .SetEventLabel(curVersionName)
          .SetEventValue(curVersionCode));
      }
    }
  }

  /// <summary>
  /// Downloads the whole OBB for the given version from cdnAddr + "v" + name + ".obb" to the main
  /// OBB file name on a worker thread, updating progress each frame until the thread reports.
  /// </summary>
  private IEnumerator DownloadObb(int code, string name)
  {
    message = "downloading";

    string obbFileName = GetObbFileName(code);
    string obbFilePath = expansionFilePath + "/" + obbFileName;
    string url = cdnAddr + "v" + name + ".obb";

    String ret = null;
    var ex_s = Time.realtimeSinceStartup;
    // ret stays null while the thread runs; DownloadThread returns string.Empty on success and
    // "err_download" on any failure, so the loop ends either way.
    new Thread(() => { ret = DownloadThread(url, obbFilePath); }).Start();
    while (ret == null)
    {
      if (totalBytes != 0)
      {
        progress = (float)doneBytes / totalBytes;
      }
      yield return null;
    }

    if (ret == string.Empty)
    {
      // VERSION records the installed app's code and name; every call shown passes those same
      // values in.
      File.WriteAllText(Application.persistentDataPath + "/VERSION", versionCode + "\n" + versionName);
      LogD("download done -> loading");
      isDone = true;
      if (ga != null)
      {
        var ex_e = Time.realtimeSinceStartup;
        // The event value is bytes per second, so 50,000,000 bytes in 20 s gives 2,500,000; the
        // timing is sent in milliseconds.
        ga.LogEvent(new EventHitBuilder()
          .SetEventCategory("Android Update")
          .SetEventAction("Download")
          .SetEventLabel(versionName)
          .SetEventValue(((long)(totalBytes / (ex_e - ex_s)))));
        ga.LogTiming(
          "Android Update", (long)((ex_e - ex_s) * 1000f), "Download OBB File", url);
      }
    }
    else
    {
      LogD("download error -> reset");
      error = "err_download";
      if (ga != null)
      {
        ga.LogEvent(new EventHitBuilder()
          .SetEventCategory("Android Update")
          .SetEventAction("Download Failed")
          .SetEventLabel(versionName));
      }
    }
  }

  /// <summary>
  /// Brings an older OBB forward by patches. It gets a route from TracePatches and checks the old
  /// file's MD5 against the server's for the old version. Then, for each patch, it downloads it,
  /// applies it through the Java patch routine and checks the result against the server checksum of
  /// the target version. Any failure along the way falls back to downloading the full current OBB.
  /// </summary>
  private IEnumerator PatchObb(int oldVersionCode, string oldVersionName)
  {
    // find patch path
    string[] patchFileNames = null;
    yield return StartCoroutine(TracePatches(oldVersionCode, oldVersionName, (String[] p) => { patchFileNames = p; }));
    if (patchFileNames == null)
    {
      yield return StartCoroutine(DownloadObb(versionCode, versionName));
      yield break;
    }

    message = "computing_checksum";

    // download checksum file
    string serverChecksum = null;
    yield return StartCoroutine(DownloadChecksum(oldVersionName, (String c) => { serverChecksum = c; }));
    if (serverChecksum == null)
    {
      LogE("download server checksum failed: v" + oldVersionName + " -> download(newest)");
      if (ga != null)
      {
        ga.LogEvent(new EventHitBuilder()
          .SetEventCategory("Android Update")
          .SetEventAction("Download Checksum Failed")
          .SetEventLabel(oldVersionName));
      }
      yield return StartCoroutine(DownloadObb(versionCode, versionName));
      yield break;
    }

    var oldObbFilePath = expansionFilePath + "/" + GetObbFileName(oldVersionCode);

    // compute content checksum
    string checksum = null;
    yield return StartCoroutine(ComputeChecksum(oldObbFilePath, (String c) => { checksum = c; }));
    if (checksum == null)
    {
      LogE("compute local checksum failed: " + oldObbFilePath + " -> download(newest)");
      if (ga != null)
      {
        ga.LogEvent(new EventHitBuilder()
          .SetEventCategory("Android Update")
          .SetEventAction("Compute Checksum Failed")
          .SetEventLabel(oldVersionName));
      }
      yield return StartCoroutine(DownloadObb(versionCode, versionName));
      yield break;
    }

    // A mismatched old file cannot be patched, so it and VERSION are both removed before the full
    // download.
    if (String.Compare(serverChecksum, 0, checksum, 0, checksum.Length) != 0)
    {
      LogE(String.Format("local({0}: v{1}) != server(v{1}) -> remove version file & obb file & download(newest)", oldObbFilePath, oldVersionName));
      File.Delete(Application.persistentDataPath + "/VERSION");
      File.Delete(oldObbFilePath);
      if (ga != null)
      {
        ga.LogEvent(new EventHitBuilder()
          .SetEventCategory("Android Update")
          .SetEventAction("Corrupted OBB")
          .SetEventLabel(oldVersionName));
      }
      yield return StartCoroutine(DownloadObb(versionCode, versionName));
      yield break;
    }

    // download all files

    var srcFileName = GetObbFileName(oldVersionCode);

    for (int i = 0; i < patchFileNames.Length; i++)
    {
      message = "downloading_patches";
      var downloadPath = expansionFilePath + "/" + patchFileNames[i];
      var url = cdnAddr + patchFileNames[i];

      String ret = null;
      var ex_s = Time.realtimeSinceStartup;
      new Thread(() => { ret = DownloadThread(url, downloadPath); }).Start();
      while (ret == null)
      {
        if (totalBytes != 0)
        {
          progress = (float)doneBytes / totalBytes;
        }
        yield return null;
      }
      if (ret != string.Empty)
      {
        LogE("download patch file failed: " + patchFileNames[i] + " -> download(newest)");
        if (ga != null)
        {
          ga.LogEvent(new EventHitBuilder()
            .SetEventCategory("Android Update")
            .SetEventAction("Download Patch Failed")
            .SetEventLabel(patchFileNames[i]));
        }
        yield return StartCoroutine(DownloadObb(versionCode, versionName));
        yield break;
      }
      if (ga != null)
      {
        var ex_e = Time.realtimeSinceStartup;
        ga.LogEvent(new EventHitBuilder()
          .SetEventCategory("Android Update")
          .SetEventAction("Download Patch")
          .SetEventLabel(patchFileNames[i])
          .SetEventValue(((long)(totalBytes / (ex_e - ex_s)))));
        ga.LogTiming(
          "Android Update", (long)((ex_e - ex_s) * 1000f), "Download Patch File", url);
      }

      // Patch names have the form <from>_<to>.patch; dropping the six characters of ".patch" and
      // taking the part after the underscore gives the target, so "v1.2_v1.3.patch" gives "v1.3".
      var dstv = patchFileNames[i].Substring(0, patchFileNames[i].Length - 6).Split('_')[1];
      
      message = "patching";
      string dstChecksum = null;
      var srcPath = expansionFilePath + "/" + srcFileName;
      // Intermediate results are named after their version, such as v1.3.obb, until the last one
      // is renamed to the main OBB name after the loop.
      var dstPath = expansionFilePath + "/" + dstv + ".obb";
      LogD(String.Format("patch start: {0} -> {1} ({2})", srcPath, dstPath, downloadPath));
      using (var utils = new AndroidJavaClass("com.fennofen.dungeonlink.DungeonLinkUtils"))
      {
        utils.CallStatic("patch", srcPath, dstPath, downloadPath, new OnPatchListener(this, (String c) => { dstChecksum = c; }));

        // The Java routine reports back through OnPatchListener; this loop waits until onFinish or
        // onError hands over a string.
        while (dstChecksum == null)
        {
          if (totalBytes != 0)
          {
            progress = (float)doneBytes / totalBytes;
          }
          yield return null;
        }
      }

      // The source OBB and the patch are deleted before the result is checked, so after a mismatch
      // nothing of the old version is left and only a full download remains.
      File.Delete(srcPath);
      File.Delete(downloadPath);

      // download checksum file
      string dstServerChecksum = null;
      // dstv starts with v, which is stripped here because DownloadChecksum adds its own.
      yield return StartCoroutine(DownloadChecksum(dstv.Substring(1), (String c) => { dstServerChecksum = c; }));
      if (String.Compare(dstServerChecksum, 0, dstChecksum, 0, dstChecksum.Length) != 0)
      {
        LogE(String.Format("corrupted patch result {0}: {1}(local) != {2} -> remove patched obb file & download", dstv, dstChecksum, dstServerChecksum));
        File.Delete(dstPath);
        if (ga != null)
        {
          ga.LogEvent(new EventHitBuilder()
            .SetEventCategory("Android Update")
            .SetEventAction("Patch Failed")
            .SetEventLabel(patchFileNames[i]));
        }
        yield return StartCoroutine(DownloadObb(versionCode, versionName));
        yield break;
      }

      // The checked result becomes the source of the next patch.
      srcFileName = dstv + ".obb";
    }
    
    // Renaming to main.<code>.<package>.obb makes the patched file the one Download finds on the
    // next run.
    File.Move(expansionFilePath + "/" + srcFileName, expansionFilePath + "/" + GetObbFileName());

    // if all patches done
    File.WriteAllText(Application.persistentDataPath + "/VERSION", versionCode + "\n" + versionName);
    isDone = true;

    if (ga != null)
    {
      ga.LogEvent(new EventHitBuilder()
        .SetEventCategory("Android Update")
        .SetEventAction("Patch")
        .SetEventLabel(versionName));
    }
  }

  /// <summary>
  /// Reads patch.idx from the CDN, one line per file with the name and byte size separated by a
  /// tab, and builds a table from each version to the versions it can patch to. From the old
  /// version it follows the highest reachable version at each step until one patches straight to
  /// the current version. cb gets the patch names, or null when the index fails, the old version is
  /// not listed, no route exists or the route needs more than one patch; in the last three cases
  /// the old OBB is deleted.
  /// </summary>
  private IEnumerator TracePatches(int oldVersionCode, string oldVersionName, Action<String[]> cb)
  {
    var downloadPath = expansionFilePath + "/patch.idx";
    var url = cdnAddr + "patch.idx";
    String ret = null;
    new Thread(() => { ret = DownloadThread(url, downloadPath, false); }).Start();
    while (ret == null)
    {
      yield return null;
    }

    if (ret != string.Empty)
    {
      LogE("download patch index failed");
      if (ga != null)
      {
        ga.LogEvent(new EventHitBuilder()
          .SetEventCategory("Android Update")
          .SetEventAction("Download Patch Index Failed"));
      }
      cb(null);
      yield break;
    }
    
    string content = File.ReadAllText(downloadPath);

    // create graph
    var lines = content.Split('\n');
    Dictionary<string, Dictionary<string, int>> patches = new Dictionary<string, Dictionary<string, int>>();
    int lastestVersionSize = 0;
    var oldv = "v" + oldVersionName;
    var newv = "v" + versionName;
    foreach (var line in lines)
    {
      var ts = line.Split('\t');
      // Lines without a tab, including blank ones, are skipped; a size that is not a number makes
      // int.Parse throw.
      if (ts.Length < 2) continue;
      var filename = ts[0].Trim();
      var size = int.Parse(ts[1]);
      if (filename.EndsWith(".patch"))
      {
        var us = filename.Substring(0, filename.Length - 6).Split('_');
        if (us.Length != 2)
        {
          LogE("corrupted patch file name: " + filename);
          continue;
        }
        if (!patches.ContainsKey(us[0]))
        {
          patches[us[0]] = new Dictionary<string, int>();
        }
        patches[us[0]][us[1]] = size;
      }
      else if (filename.EndsWith(".obb") && filename.StartsWith(newv))
      {
        // Size of the full current OBB, used only in the logged patch-to-full ratio.
        lastestVersionSize = size;
      }
    }

    var oldObbFilePath = expansionFilePath + "/" + GetObbFileName(oldVersionCode);
    if (patches.ContainsKey(oldv))
    {
      var p = patches[oldv];
      List<String> path = new List<String>();
      path.Add(oldv);

      while (!p.ContainsKey(newv))
      {
        List<String> versions = new List<String>(p.Keys);
        versions.Sort(new VersionComp());
        if (versions.Count == 0)
        {
          break;
        }
        // After an ascending sort with VersionComp, the last key is the newest version this one
        // patches to.
        var nextv = versions[versions.Count - 1];
        // A version with no patches of its own ends the search, and the check below then finds no
        // route.
        if (!patches.ContainsKey(nextv))
        {
          break;
        }
        p = patches[nextv];
        path.Add(nextv);
      }

      if (p.ContainsKey(newv))
      {
        path.Add(newv);
        // cost check
        string[] patchFileNames = new string[path.Count - 1];
        var totalSize = 0;
        for (int i = 0; i < path.Count - 1; i++)
        {
          var size = patches[path[i]][path[i + 1]];
          totalSize += size;
          patchFileNames[i] = path[i] + "_" + path[i + 1] + ".patch";
          LogD(String.Format("patch path[{0}]: {1} ({2} bytes)", i, patchFileNames[i], size));
        }
        // The ratio prints -1 when the index lists no size for the current OBB.
        LogD(String.Format("total patch size: {0} \t lastest version size: {1} \t {2:0.##}%", totalSize, lastestVersionSize, lastestVersionSize > 0 ? (float)(totalSize)/lastestVersionSize*100 : -1));

        // A route v1.0, v1.1 has two entries and one patch and is accepted; v1.0, v1.1, v1.2 needs
        // two patches and is refused, so only a direct patch is used.
        if (path.Count > 2)
        {
          LogD("too many steps to patch -> download");
          File.Delete(oldObbFilePath);
          cb(null);
          if (ga != null)
          {
            ga.LogEvent(new EventHitBuilder()
              .SetEventCategory("Android Update")
              .SetEventAction("Max Patch Steps Exceeded")
              .SetEventLabel(oldv + "_" + newv)
              .SetEventValue(path.Count));
          }
        }
        else
        {
          cb(patchFileNames);
        }
      }
      else
      {
        LogD("no patch path found: " + oldv + " -> " + newv);
        File.Delete(oldObbFilePath);
        cb(null);
        if (ga != null)
        {
          ga.LogEvent(new EventHitBuilder()
            .SetEventCategory("Android Update")
            .SetEventAction("No Patch Path Found")
            .SetEventLabel(versionName));
        }
      }
    }
    else
    {
      LogD("cannot found old version(" + oldv + ") in patch index");
      File.Delete(oldObbFilePath);
      cb(null);
      if (ga != null)
      {
        ga.LogEvent(new EventHitBuilder()
          .SetEventCategory("Android Update")
          .SetEventAction("Cannot Found In Index")
          .SetEventLabel(oldVersionName));
      }
    }
  }

  /// <summary>
  /// -1 selects the installed version code; names follow main.&lt;code&gt;.&lt;package&gt;.obb, so
  /// code 42 gives main.42.&lt;package&gt;.obb.
  /// </summary>
  private String GetObbFileName(int version = -1)
  {
    if (version == -1)
    {
      version = versionCode;
    }
    return String.Format("main.{0}.{1}.obb", version, packageName);
  }

  private IEnumerator ComputeChecksum(String path, Action<String> cb)
  {
    String checksum = null;
    // The thread sets string.Empty on an exception so the polling loop always ends; cb then gets
    // null for that case and for a missing file.
    new Thread(() => { try { checksum = ComputeChecksum(path); } catch (Exception e) { LogE(e); checksum = string.Empty; } }).Start();
    while (checksum == null)
    {
      if (totalBytes != 0)
      {
        progress = (float)doneBytes / totalBytes;
      }
      yield return null;
    }

    cb(checksum != string.Empty ? checksum : null);
  }

  private String ComputeChecksum(String path)
  {
    if (!File.Exists(path))
    {
      return string.Empty;
    }

    using (var md5 = MD5.Create())
    using (var stream = File.OpenRead(path))
    {
      var s = DateTime.Now;
      Interlocked.Exchange(ref doneBytes, 0);
      // Hashing feeds the same progress counters, so the checksum step shows progress like a
      // download.
      Interlocked.Exchange(ref totalBytes, (int)stream.Length);
      byte[] buf = new byte[8192];

      int readLen;
      while ((readLen = stream.Read(buf, 0, buf.Length)) > 0)
      {
        md5.TransformBlock(buf, 0, readLen, buf, 0);
        Interlocked.Add(ref doneBytes, readLen);
      }
      // TransformFinalBlock with no bytes closes the hash after the block loop; each byte is then
      // written as two lowercase hex digits, giving 32 characters.
      md5.TransformFinalBlock(buf, 0, 0);
      var hash = md5.Hash;
      var hashCode = string.Empty;
      for (int i = 0; i < hash.Length; i++)
      {
        hashCode += String.Format("{0:x2}", hash[i]);
      }
      LogD("compute hash: " + hashCode + "\ncompute time: " + (DateTime.Now - s));
      return hashCode;
    }
  }

  /// <summary>
  /// Fetches v&lt;name&gt;.obb.md5 into the OBB folder without touching progress; cb gets the whole
  /// file text, or null when the download failed.
  /// </summary>
  private IEnumerator DownloadChecksum(String name, Action<String> cb)
  {
    var checksumFileName = "v" + name + ".obb.md5";
    var checksumFilePath = expansionFilePath + "/" + checksumFileName;
    var checksumUrl = cdnAddr + checksumFileName;
    String ret = null;
    new Thread(() => { ret = DownloadThread(checksumUrl, checksumFilePath, false); }).Start();
    while (ret == null)
    {
      yield return null;
    }
    cb(ret == string.Empty ? File.ReadAllText(checksumFilePath) : null);
  }

  /// <summary>
  /// Reads the status line one character at a time up to \r, takes the second space-separated
  /// field, so "HTTP/1.1 200 OK" gives 200, and consumes the \n that follows.
  /// </summary>
  private int ReadStatusCode(Stream stream)
  {
    int code = 0;
    var br = new BinaryReader(stream, Encoding.UTF8);
    StringBuilder sb = new StringBuilder();
    while (true)
    {
      var ch = br.ReadChar();
      if (ch == '\r')
      {
        // ex) HTTP/1.1 200 OK
        var status = sb.ToString().Split(' ');
        code = int.Parse(status[1]);
        br.ReadChar(); // read '\n'
        break;
      }
      else
      {
        sb.Append(ch);
      }
    }
    return code;
  }

  /// <summary>
  /// Reads header lines up to the empty line that ends them, splitting each at its first colon and
  /// trimming both sides. A repeated header name makes Dictionary.Add throw, and so does a line
  /// without a colon; DownloadThread reports either as a failed download.
  /// </summary>
  private Dictionary<String, String> ReadHeaders(Stream stream)
  {
    var headers = new Dictionary<String, String>();
    var br = new BinaryReader(stream, Encoding.UTF8);
    StringBuilder sb = new StringBuilder();
    while (true)
    {
      var ch = br.ReadChar();
      if (ch == '\r')
      {
        br.ReadChar(); // read '\n'
        if (sb.Length == 0) break;
        var line = sb.ToString().Trim();
        // ex) Header-Name: Header-Value
        var mid = line.IndexOf(':');
        var key = line.Substring(0, mid).Trim();
        var val = line.Substring(mid + 1, line.Length - mid - 1).Trim();
        headers.Add(key, val);
        sb.Remove(0, sb.Length);
        continue;
      }
      else
      {
        sb.Append(ch);
      }
    }
    return headers;
  }

  /// <summary>
  /// Fetches url over a TcpClient with a handwritten HTTP/1.1 GET, wrapping the stream in SslStream
  /// for https and accepting the certificate only when there is no policy error. Only a 200
  /// response with a Content-Length goes on; the body is copied into dst in 16 KB blocks. It
  /// returns string.Empty on success and "err_download" on any failure, never null, which the
  /// polling loops rely on. With updateProgress it resets and feeds the shared counters.
  /// </summary>
  private String DownloadThread(String url, String dst, bool updateProgress = true)
  {
    TcpClient tcpClient = new TcpClient();
    try
    {
      var uri = new Uri(url);
      tcpClient.Connect(uri.Host, uri.Port);
      Stream stream = tcpClient.GetStream();
      if (uri.Scheme == "https")
      {
        // HTTPS
        stream = new SslStream(stream, false, (sender, cert, chain, error) => { return error == SslPolicyErrors.None; });
        (stream as SslStream).AuthenticateAsClient(uri.Host);
      }

      // send a request
      var req = "GET " + uri.AbsolutePath + " HTTP/1.1\r\n" +
      "Host: " + uri.Host + ":" + uri.Port + "\r\n" +
      "User-Agent: DungeonLink\r\n" +
      "Connection: keep-alive\r\n" +
      "\r\n";
      var buf = Encoding.UTF8.GetBytes(req);
      stream.Write(buf, 0, buf.Length);

      // header response
      var statusCode = ReadStatusCode(stream);
      var headers = ReadHeaders(stream);
      if (statusCode != 200)
      {
        throw new Exception("Status Code: " + statusCode);
      }

      var contentLength = -1;
      String clen;
      if (headers.TryGetValue("Content-Length", out clen))
      {
        contentLength = int.Parse(clen);
      }

      LogD(String.Format("url: {0}\tlength: {1:0.##}M", url, (float)contentLength/1024/1024));

      if (updateProgress)
      {
        Interlocked.Exchange(ref doneBytes, 0);
        Interlocked.Exchange(ref totalBytes, contentLength);
      }

      if (contentLength == -1)
      {
        throw new Exception("Cannot support: Transfer-Encoding: chunked");
      }
      else
      {
        var src = new BufferedStream(stream, 16 * 1024);
        var dstStream = new BufferedStream(new FileStream(dst, FileMode.Create), 16 * 1024);
        var buff = new byte[16 * 1024];
        var left = contentLength;
        // Reads exactly Content-Length bytes, capping each read to what is left; a connection that
        // closes early throws and counts as a failure.
        while (left > 0)
        {
          var readLen = src.Read(buff, 0, Mathf.Min(left, 16*1024));
          if (readLen <= 0)
          {
            dstStream.Close();
            throw new Exception("Unexpected end of stream");
          }
          left -= readLen;
          dstStream.Write(buff, 0, readLen);
          if (updateProgress)
          {
            Interlocked.Add(ref doneBytes, readLen);
          }
        }
        dstStream.Close();
      }
    }
    catch (ThreadInterruptedException)
    {
      return "err_download";
    }
    catch (Exception e)
    {
      LogE(e);
      if (ga != null)
      {
        ga.LogEvent(new EventHitBuilder()
          .SetEventCategory("Android Update")
          .SetEventAction("Exception: " + url)
          .SetEventLabel(e.ToString()));
      }
      return "err_download";
    }
    finally
    {
      // The connection is closed on every path, success or failure.
      tcpClient.Close();
      tcpClient = null;
    }

    return string.Empty;
  }

  void LogD(String log)
  {
    Debug.Log(log);
  }

  void LogE<T>(T log)
  {
    Debug.LogError(log);
  }
}
