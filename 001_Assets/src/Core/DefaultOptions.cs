/*
 * Groups three helpers under one namespace. CacheCleaner is a lazily created singleton whose
 * constructor may delete cached .cfg files, and whose static methods map URLs to files under
 * Application.persistentDataPath. Its DownloadTexture method fetches bytes over HTTP, writes them
 * to that mapped path and reports back through an ICallable. TrajectoryCalculator steps one height
 * value under constant gravity as Advance is called, can chain bounces or reversals, and then
 * finishes and fires its callback once. DefaultOptions is a set of stateless converters that turn
 * loosely typed values, such as parsed JSON, into ints, floats, bools, arrays, records and times,
 * with fixed fallbacks.
 */
namespace Core
{
	using System;
	using UnityEngine;
    using Boo.Lang;
    using System.IO;
    [System.Serializable]
	public sealed class CacheCleaner
	{
        /// <summary>
        /// Set on the first cka call and reused by later calls, so on that path the deletion in the
        /// constructor runs once per process.
        /// </summary>
        [NonSerialized]
        static CacheCleaner instance_;
		public CacheCleaner()
		{
			try
			{
				// The cleanup runs only when GameVersion.Name starts with the literal prefix;
				// otherwise construction does nothing.
				if (GameVersion.Name.StartsWith("Andromeda"))
				{
					var info = new DirectoryInfo(Application.persistentDataPath) ;
					var files = info.GetFiles("*.cfg") ;
					for (var n=0 ; n<files.Length ; ++n)
					{
						// Each *.cfg file is deleted together with a companion named by appending
						// ".Zip" to its full path, for example a.cfg and a.cfg.Zip; the companion
						// is removed first, and only if it exists.
						string file_full_path = files[n].FullName + ".Zip" ;
						if (File.Exists(file_full_path)) 
						{
							Debug.Log("Andromeda Version. Delete " + file_full_path) ;
							File.Delete(file_full_path) ;
						}
						Debug.Log("Andromeda Version. Delete " + files[n].FullName) ;
						files[n].Delete() ;
					}
				}
			}
			catch (System.Exception ex)
			{
				// Any IO failure is logged and ends the loop, so files after the failing one stay
				// in place; the constructor itself does not throw.
				Debug.LogError(ex) ;
			}
		}

		public static CacheCleaner cka()
		{
			if (instance_ == null) instance_ = new CacheCleaner() ;
			return instance_ ;
		}

		public static CacheCleaner GetInstance() { return cka() ; }

		/// <summary>
		/// Drops everything from the first '?', then flat keeps only the file name, while non-flat
		/// keeps the whole path with "://" and any other ':' turned into '_'. Example:
		/// "img/a.png?v=2" gives "a.png" when flat and "img/a.png" otherwise. A null URL maps to
		/// the data folder itself.
		/// </summary>
		public static string MakeFullPath(string url, bool flat)
		{
			string name = url != null ? url : string.Empty ;
			int query = name.IndexOf('?') ;
			if (query >= 0) name = name.Substring(0, query) ;
			name = flat ? Path.GetFileName(name) : name.Replace("://", "_").Replace(':', '_') ;
			return Path.Combine(Application.persistentDataPath, name) ;
		}

		public static string cka(string url, bool flat) { return MakeFullPath(url, flat) ; }

		/// <summary>
		/// Tries the file in the data folder first, with a rooted path used as given. Otherwise it
		/// falls back to Resources.Load with the extension removed, because Resources names omit
		/// it. The fallback uses the path as passed, not the combined one, and returns null when
		/// neither source has the text.
		/// </summary>
		public string __nc555eab45d08845ae9f10d45(string path)
		{
			string full = Path.IsPathRooted(path) ? path : Path.Combine(Application.persistentDataPath, path) ;
			if (File.Exists(full)) return File.ReadAllText(full) ;
			string name = Path.ChangeExtension(path, null) ;
			TextAsset asset = Resources.Load(name, typeof(TextAsset)) as TextAsset ;
			return asset != null ? asset.text : null ;
		}

		public string GetText(string path) { return __nc555eab45d08845ae9f10d45(path) ; }

		/// <summary>
		/// Rereads gameword.txt on every call and returns the value of the first "key=value" line
		/// whose trimmed left side equals key. For example, "title = Start" with key "title" yields
		/// "Start". Trim also strips the '\r' of CRLF lines. A line starting with '=' never
		/// matches; the result is null when no line matches or the file is absent.
		/// </summary>
		public string mergeGameWordData(string key)
		{
			string words = GetText("gameword.txt") ;
			if (words != null)
			{
				string[] lines = words.Split('\n') ;
				for (int i = 0 ; i < lines.Length ; i++)
				{
					int eq = lines[i].IndexOf('=') ;
					if (eq > 0 && lines[i].Substring(0, eq).Trim() == key) return lines[i].Substring(eq + 1).Trim() ;
				}
			}
			return null ;
		}

		/// <summary>
		/// Each MoveNext yields until the request to AndroidPatcher.cdnAddr followed by url ends.
		/// The bytes are then saved to MakeFullPath(url, flat), and callback gets { error, code,
		/// path }. Code is 200 only when the file was written; otherwise it stays 0 and error holds
		/// a message.
		/// </summary>
		public static System.Collections.IEnumerator DownloadTexture(string url, bool flat, float timeout, object callback)
		{
			string path = MakeFullPath(url, flat) ;
			System.Net.Http.HttpClient client = new System.Net.Http.HttpClient() ;
			client.Timeout = TimeSpan.FromSeconds(timeout) ;
			System.Threading.Tasks.Task<byte[]> task = null ;
			object error = null ;
			try
			{
				task = client.GetByteArrayAsync(AndroidPatcher.cdnAddr + url) ;
			}
			catch (System.Exception ex)
			{
				// A synchronous throw leaves task null, so the wait and the status checks are
				// skipped and the callback gets this message with code 0.
				error = ex.Message ;
			}
			while (task != null && !task.IsCompleted) yield return null ;
			int code = 0 ;
			if (task != null)
			{
				if (task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
				{
					try
					{
						File.WriteAllBytes(path, task.Result) ;
						code = 200 ;
					}
					catch (System.Exception ex)
					{
						error = ex.Message ;
					}
				}
				else
				{
					// A task that ended without an exception, as when the client Timeout cancelled
					// it, is reported as "timeout".
					error = task.Exception != null ? task.Exception.GetBaseException().Message : "timeout" ;
				}
			}
			// The client is disposed before the callback runs; a callback that is not an ICallable
			// is silently dropped.
			client.Dispose() ;
			ICallable done = callback as ICallable ;
			if (done != null) done.Call(new object[] { error, code, path }) ;
		}
	}

	/// <summary>
	/// Computes h(t) = start + v·t − g·t²/2 until duration_, after which Advance starts a bounce
	/// arc, swaps ends for a reverse pass, or finishes. state_ is 0 while running and 1 when
	/// finished; step_ counts the remaining bounces and reverse_ the remaining reversals.
	/// </summary>
	[System.Serializable]
	public sealed class TrajectoryCalculator
	{
		float start_height_ ;
		float end_height_ ;
		float velocity_ ;
		float gravity_ ;
		float duration_ ;
		float apex_time_ ;
		float elapsed_time_ ;
		float delay_ = 0f ;
		float height_ ;
		ICallable callback_ ;
		int state_ ;
		int step_ = 0 ;
		float epsilon_ = 0f ;

		/// <summary>
		/// duration_ is the positive root of h + v·t − g·t²/2 = 0. Example: v = 10, g = 10, h = 15
		/// gives apex 1 and duration 1 + √(1 + 3) = 3, and 15 + 30 − 45 = 0.
		/// </summary>
		public TrajectoryCalculator(float velocity, float gravity, float height)
		{
			elapsed_time_ = 0f ;
			start_height_ = height ;
			gravity_ = gravity ;
			velocity_ = velocity ;
			end_height_ = 0f ;
			height_ = start_height_ ;
			duration_ = velocity / gravity ;
			apex_time_ = duration_ ;
			duration_ += Mathf.Sqrt(velocity_ * velocity_ / (gravity_ * gravity_) + 2f * start_height_ / gravity_) ;
			step_ = 0 ;
			state_ = 0 ;
		}

		/// <summary>
		/// Solves gravity so the arc reaches zero exactly at duration: g = 2h/d² + 2v/d. Example: v
		/// = 0, h = 10, d = 2 gives g = 5, and 10 − 0.5·5·4 = 0. by_duration only selects this
		/// overload.
		/// </summary>
		public TrajectoryCalculator(float velocity, float duration, float height, bool by_duration)
		{
			start_height_ = height ;
			velocity_ = velocity ;
			duration_ = duration ;
			gravity_ = 2f * height / (duration * duration) + 2f * velocity / duration ;
			end_height_ = 0f ;
			height_ = height ;
			apex_time_ = velocity_ / gravity_ ;
			step_ = 0 ;
			state_ = 0 ;
		}

		/// <summary>
		/// Rise from 0 to height over duration with g = 2h/d². Example: h = 8, d = 2 gives g = 4,
		/// and 0.5·4·4 = 8 at the end.
		/// </summary>
		public TrajectoryCalculator(float duration, float height)
		{
			elapsed_time_ = 0f ;
			start_height_ = 0f ;
			duration_ = duration ;
			gravity_ = 2f * height / (duration_ * duration_) ;
			step_ = 0 ;
			state_ = 0 ;
			end_height_ = height ;
			height_ = 0f ;
		}

		float speed_ = 1f ;
		float bounce_velocity_ = 0f ;
		int reverse_ = 0 ;

		float HeightAt(float t)
		{
			// Only the state built by the two-argument constructor (nonzero end, zero velocity and
			// zero start) takes this rising g·t²/2 branch; every other state uses the ballistic
			// formula.
			if (end_height_ != 0f && velocity_ == 0f && start_height_ == 0f)
			{
				return 0.5f * gravity_ * t * t ;
			}
			return start_height_ + velocity_ * t - 0.5f * gravity_ * t * t ;
		}

		public void Advance(float dt)
		{
			if (state_ != 0) return ;
			if (delay_ > 0f)
			{
				delay_ -= dt ;
				return ;
			}
			// speed_ scales time, so a speed of 2 plays twice as fast; delay_ only counts down,
			// and the dt that crosses zero is not carried into the motion.
			elapsed_time_ += dt * speed_ ;
			if (elapsed_time_ < duration_)
			{
				height_ = HeightAt(elapsed_time_) ;
				return ;
			}
			// The last sample is taken exactly at duration_, not at the overshooting time; a
			// result within 0.0001 of zero, the rounding left by the landing formulas, is replaced
			// by end_height_.
			height_ = HeightAt(duration_) ;
			if (Mathf.Abs(height_) < 0.0001f) height_ = end_height_ ;
			// Restarts from 0 with the stored bounce velocity, which halves each time, and with
			// duration 2v/g. Example: bounce velocity 4 and g = 10 give arcs of 0.8 s, then 0.4 s.
			if (step_ > 0 && bounce_velocity_ > 0f && gravity_ > 0f)
			{
				step_-- ;
				start_height_ = 0f ;
				end_height_ = 0f ;
				velocity_ = bounce_velocity_ ;
				bounce_velocity_ *= 0.5f ;
				duration_ = 2f * velocity_ / gravity_ ;
				apex_time_ = duration_ * 0.5f ;
				elapsed_time_ = 0f ;
				return ;
			}
			// Tried only once bounces are used up; it swaps the start and end heights and restarts
			// the clock, using one count per pass.
			if (reverse_ > 0)
			{
				reverse_-- ;
				float top = start_height_ ;
				start_height_ = end_height_ ;
				end_height_ = top ;
				elapsed_time_ = 0f ;
				return ;
			}
			// Elapsed time is clamped so GetProgress reports 1. The callback is cleared before it
			// is called, so it fires once and may install a new one; it receives state_, which is
			// 1.
			state_ = 1 ;
			elapsed_time_ = duration_ ;
			if (callback_ != null)
			{
				ICallable done = callback_ ;
				callback_ = null ;
				done.Call(new object[] { state_ }) ;
			}
		}

		public void __n2b4c342f5433ebe591a1da77(float dt) { Advance(dt) ; }

		public bool IsFinished() { return state_ != 0 ; }

		public bool __n01ba4719c80b6fe911b091a7() { return IsFinished() ; }

		public float GetValue() { return height_ ; }

		public float GetHeight() { return height_ ; }

		public float __nbeead77994cf573341ec17b5() { return height_ ; }

		public float GetDuration() { return duration_ ; }

		public float __nffe679bb831c95b67dc17819() { return duration_ ; }

		/// <summary>
		/// Fraction of the current arc in [0, 1]; a zero or negative duration counts as done.
		/// </summary>
		public float GetProgress() { return duration_ > 0f ? Mathf.Min(1f, elapsed_time_ / duration_) : 1f ; }

		public float GetDistance() { return Mathf.Abs(end_height_ - start_height_) ; }

		public float __n68aa2e2ee5dff96e3355e6c7() { return elapsed_time_ ; }

		/// <summary>
		/// Current vertical velocity v − g·t of the ballistic formula.
		/// </summary>
		public float __ne52d9c508c502347344d8c07() { return velocity_ - gravity_ * elapsed_time_ ; }

		public void SetSpeed(float speed) { speed_ = speed ; }

		public void __n4bf5122f344554c53bde2ebb(float speed) { speed_ = speed ; }

		public void SetBounceCount(int count) { step_ = count ; }

		public void __n9652595f37edd08c51dfa265(int count) { step_ = count ; }

		public void SetReverse(int count) { reverse_ = count ; }

		public void SetGravity(float gravity)
		{
			gravity_ = gravity ;
			if (gravity_ > 0f)
			{
				// Recomputes the landing time using |start_height_|; a zero or negative gravity
				// keeps the old duration and apex.
				duration_ = velocity_ / gravity_ + Mathf.Sqrt(velocity_ * velocity_ / (gravity_ * gravity_) + 2f * Mathf.Abs(start_height_) / gravity_) ;
				apex_time_ = velocity_ / gravity_ ;
			}
		}

		/// <summary>
		/// Launch speed whose arc peaks at height: v = √(2|g|h), so g = 10 and h = 0.8 give 4. It
		/// reads the current gravity, so set gravity first; Advance bounces only while both this
		/// and the bounce count are positive.
		/// </summary>
		public void SetBounceHeight(float height) { bounce_velocity_ = Mathf.Sqrt(2f * Mathf.Abs(gravity_) * height) ; }

		/// <summary>
		/// Any object that is not an ICallable clears the callback.
		/// </summary>
		public void SetOnComplete(object callback) { callback_ = callback as ICallable ; }
	}

	[System.Serializable]
	public sealed class DefaultOptions
	{
		public DefaultOptions()
		{
		}

		/// <summary>
		/// Null and unknown types give 0, numbers truncate toward zero (2.9 gives 2, −2.9 gives
		/// −2), and bools give 1 or 0. Strings are parsed with invariant culture, first as an
		/// integer and then as a truncated double, so "3.7" gives 3 and "abc" gives 0. Other
		/// IConvertible values go through Convert.ToInt32.
		/// </summary>
		public static int cle(object value)
		{
			if (value == null) return 0 ;
			if (value is int) return (int)value ;
			if (value is long) return (int)(long)value ;
			if (value is double) return (int)(double)value ;
			if (value is float) return (int)(float)value ;
			if (value is bool) return (bool)value ? 1 : 0 ;
			if (value is CodeStage.AntiCheat.ObscuredTypes.ObscuredInt) return (int)(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)value ;
			if (value is IConvertible)
			{
				string text = value as string ;
				if (text != null)
				{
					int i ;
					if (int.TryParse(text, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out i)) return i ;
					double d ;
					if (double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d)) return (int)d ;
					return 0 ;
				}
				return Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture) ;
			}
			return 0 ;
		}

		/// <summary>
		/// Float counterpart of cle: strings use invariant culture, so "1.5" gives 1.5 and "abc"
		/// gives 0; other IConvertible values go through Convert.ToSingle.
		/// </summary>
		public static float stj(object value)
		{
			if (value == null) return 0f ;
			if (value is float) return (float)value ;
			if (value is double) return (float)(double)value ;
			if (value is int) return (int)value ;
			if (value is long) return (long)value ;
			if (value is CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat) return (float)(CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)value ;
			string text = value as string ;
			if (text != null)
			{
				double d ;
				return double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d) ? (float)d : 0f ;
			}
			if (value is IConvertible) return Convert.ToSingle(value, System.Globalization.CultureInfo.InvariantCulture) ;
			return 0f ;
		}

		public static bool stl(object value)
		{
			if (value == null) return false ;
			if (value is bool) return (bool)value ;
			string text = value as string ;
			// Among strings only "1", "true" and "y", ignoring case, are true, so "yes" and "0"
			// are false. Other values are true when stj is nonzero, so 0.5 is true even though
			// cle(0.5) is 0.
			if (text != null) return text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase) || string.Equals(text, "y", StringComparison.OrdinalIgnoreCase) ;
			return stj(value) != 0f ;
		}

		/// <summary>
		/// An int[] comes back as the same array, and a string counts as one value rather than a
		/// sequence of chars. Other sequences map element by element through cle, any other single
		/// value becomes a one-element array, and null gives an empty array.
		/// </summary>
		public static int[] stm(object value)
		{
			if (value == null) return new int[0] ;
			int[] ints = value as int[] ;
			if (ints != null) return ints ;
			System.Collections.IEnumerable items = value as System.Collections.IEnumerable ;
			if (items == null || value is string) return new int[] { cle(value) } ;
			System.Collections.Generic.List<int> result = new System.Collections.Generic.List<int>() ;
			foreach (object item in items) result.Add(cle(item)) ;
			return result.ToArray() ;
		}

		/// <summary>
		/// Same rules as stm, using stj and float[].
		/// </summary>
		public static float[] stn(object value)
		{
			if (value == null) return new float[0] ;
			float[] floats = value as float[] ;
			if (floats != null) return floats ;
			System.Collections.IEnumerable items = value as System.Collections.IEnumerable ;
			if (items == null || value is string) return new float[] { stj(value) } ;
			System.Collections.Generic.List<float> result = new System.Collections.Generic.List<float>() ;
			foreach (object item in items) result.Add(stj(item)) ;
			return result.ToArray() ;
		}

		public static int ToInt(object value) { return cle(value) ; }

		public static int ConvertToInt(object value) { return cle(value) ; }

		public static int ParseInt(string value) { return cle(value) ; }

		/// <summary>
		/// This overload returns a float through stj; the fallback applies only to null, so an
		/// unparsable string still yields 0.
		/// </summary>
		public static float cle(object value, float fallback) { return value == null ? fallback : stj(value) ; }

		/// <summary>
		/// Int version with the same null-only fallback.
		/// </summary>
		public static int clf(object value, int fallback) { return value == null ? fallback : cle(value) ; }

		public static float ToFloat(object value) { return stj(value) ; }

		public static float toFloat(object value) { return stj(value) ; }

		public static float GetFloatObject(object value) { return stj(value) ; }

		public static float ParseFloat(string value) { return stj(value) ; }

		public static bool ToBool(object value) { return stl(value) ; }

		public static bool IsTrue(object value) { return stl(value) ; }

		public static bool ParseBool(string value) { return stl(value) ; }

		public static bool IsEmpty(string value) { return value == null || value.Trim().Length == 0 ; }

		public static int[] ToIntArray(object value) { return stm(value) ; }

		public static System.Collections.Generic.IEnumerable<float> ToFloatList(object value) { return stn(value) ; }

		/// <summary>
		/// long keeps its full width and double truncates to long; everything else goes through cle
		/// and so stays in int range.
		/// </summary>
		public static long ToNumber(object value)
		{
			if (value is long) return (long)value ;
			if (value is double) return (long)(double)value ;
			return cle(value) ;
		}

		public static System.Collections.Generic.Dictionary<string, object> ToDictionary(object value)
		{
			// Only a Dictionary<string, object> passes through, as the same instance; anything
			// else, including other dictionary types, yields a new empty one.
			return value is System.Collections.Generic.Dictionary<string, object> ? ( System.Collections.Generic.Dictionary<string, object> ) value : new System.Collections.Generic.Dictionary<string, object>() ;
		}

		public static object ConvertValue(object value)
		{
			string text = value as string ;
			// Leading whitespace stops the '{' or '[' test, so such text is returned unparsed.
			if (text != null && text.Length > 0 && (text[0] == '{' || text[0] == '[')) return JsonFx.Json.JsonReader.Deserialize(text) ;
			return value ;
		}

		private static System.Collections.Generic.Dictionary<string, object> AsRecord(object item)
		{
			return item as System.Collections.Generic.Dictionary<string, object> ;
		}

		/// <summary>
		/// A typed array passes through. An object[] keeps its length, with non-dictionary items as
		/// null entries. A map yields its dictionary values in enumeration order and skips the
		/// rest, setting "key" to the map key where missing, which changes the caller's
		/// dictionaries.
		/// </summary>
		public static System.Collections.Generic.Dictionary<string, object>[] ToRecords(object value)
		{
			System.Collections.Generic.Dictionary<string, object>[] records = value as System.Collections.Generic.Dictionary<string, object>[] ;
			if (records != null) return records ;
			object[] items = value as object[] ;
			if (items != null) return Array.ConvertAll(items, new Converter<object, System.Collections.Generic.Dictionary<string, object>>(AsRecord)) ;
			System.Collections.Generic.Dictionary<string, object> map = value as System.Collections.Generic.Dictionary<string, object> ;
			if (map != null)
			{
				System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, object>> list = new System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, object>>() ;
				foreach (System.Collections.Generic.KeyValuePair<string, object> pair in map)
				{
					System.Collections.Generic.Dictionary<string, object> record = pair.Value as System.Collections.Generic.Dictionary<string, object> ;
					if (record == null) continue ;
					if (!record.ContainsKey("key")) record["key"] = pair.Key ;
					list.Add(record) ;
				}
				return list.ToArray() ;
			}
			return new System.Collections.Generic.Dictionary<string, object>[0] ;
		}

		public static object Get(System.Collections.Generic.Dictionary<string, object> data, string key)
		{
			object value ;
			// A stored null looks the same as a missing key, a null dictionary or a null key.
			return data != null && key != null && data.TryGetValue(key, out value) ? value : null ;
		}

		public static string ToStr(System.Collections.Generic.Dictionary<string, object> data, string key)
		{
			object value = Get(data, key) ;
			return value == null ? null : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture) ;
		}

		/// <summary>
		/// Accepts a DateTime, a date string in invariant format, or Unix seconds, and returns
		/// seconds-based input in local time. Null, zero, negative or unparsable input gives
		/// DateTime.MinValue.
		/// </summary>
		public static DateTime ToTime(object value)
		{
			if (value == null) return DateTime.MinValue ;
			if (value is DateTime) return (DateTime)value ;
			string text = value as string ;
			if (text != null)
			{
				DateTime parsed ;
				if (DateTime.TryParse(text, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out parsed)) return parsed ;
			}
			// long, int and double are read exactly, while other numbers pass through stj at float
			// precision. A string that failed date parsing is parsed as a double, and a failed
			// parse sets seconds to 0. Example: 86400 gives one day after the epoch.
			double seconds = value is long ? (long)value : (double)stj(value) ;
			if (value is long || value is int || value is double) seconds = Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture) ;
			if (text != null) double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds) ;
			if (seconds <= 0) return DateTime.MinValue ;
			return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(seconds).ToLocalTime() ;
		}

		/// <summary>
		/// Selection state shared by the whole type: Select and sti set it, cle() clears only the
		/// value, and clf() clears both.
		/// </summary>
		static object selection_ ;

		static string selectedKey_ ;

		public static void Select(object value) { selection_ = value ; }

		public static void sti(string key) { selectedKey_ = key ; }

		public static void cle() { selection_ = null ; }

		public static void clf() { selectedKey_ = null ; selection_ = null ; }
	}
}
