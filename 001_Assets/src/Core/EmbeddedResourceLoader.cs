/*
 * Lazily parses a text constant pool from the assembly's manifest resources into offset-keyed
 * tables of numbers and strings, and serves lookups that default to 0 or an empty string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace Core
{
	// The project's constant pool: the numbers and strings behind the offsets that the scripts
	// read through EmbeddedResourceLoader (ints and floats) and SecondaryResourceLoader (strings).
	// The pool is the text file embedded in the game assembly as "ConstantPool.txt", one
	// "offset value" per line; a value in double quotes is a JSON string, any other a number.
	// Ints and floats share one offset space; strings have their own. Read once, on first use.
	public static class EmbeddedResourceLoader
	{
		private static readonly object padlock = new object();

		private static Dictionary<int, double> numbers;

		private static Dictionary<int, string> strings;

		private static void Load()
		{
			lock (padlock)
			{
				// Checked again under the lock so concurrent first callers parse the resource only
				// once; numbers is assigned last because it is the flag both accessors test.
				if (numbers != null)
				{
					return;
				}
				Dictionary<int, double> nums = new Dictionary<int, double>();
				Dictionary<int, string> strs = new Dictionary<int, string>();
				Stream stream = typeof(EmbeddedResourceLoader).Assembly.GetManifestResourceStream("ConstantPool.txt");
				// A missing resource leaves both tables empty, so every lookup returns its
				// default.
				if (stream != null)
				{
					using (StreamReader reader = new StreamReader(stream))
					{
						string line;
						while ((line = reader.ReadLine()) != null)
						{
							line = line.Trim();
							if (line.Length == 0 || line[0] == '#')
							{
								continue;
							}
							// Lines with no space after the offset, a non-integer offset or an
							// unparsable number are skipped silently, and a repeated offset keeps
							// its last value. Example: "12 3.5" stores 3.5 at 12, and "7 \"ok\""
							// stores ok at string offset 7.
							int space = line.IndexOf(' ');
							if (space <= 0)
							{
								continue;
							}
							int offset;
							if (!int.TryParse(line.Substring(0, space), NumberStyles.Integer, CultureInfo.InvariantCulture, out offset))
							{
								continue;
							}
							string value = line.Substring(space + 1).Trim();
							if (value.StartsWith("\""))
							{
								// JSON decoding resolves escapes; a malformed quoted value throws
								// out of Load and leaves numbers null, so the next lookup retries.
								strs[offset] = JsonSerializer.Deserialize<string>(value);
							}
							else
							{
								double number;
								if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
								{
									nums[offset] = number;
								}
							}
						}
					}
				}
				strings = strs;
				numbers = nums;
			}
		}

		internal static double Number(int offset)
		{
			if (numbers == null)
			{
				Load();
			}
			double value;
			return numbers.TryGetValue(offset, out value) ? value : 0.0;
		}

		internal static string Text(int offset)
		{
			if (numbers == null)
			{
				Load();
			}
			string value;
			return strings.TryGetValue(offset, out value) ? value : "";
		}

		public static int bxn(int offset)
		{
			// Truncates toward zero, so 3.9 gives 3 and −3.9 gives −3; a missing offset gives 0.
			return (int)Number(offset);
		}

		public static int GetInt(int offset)
		{
			return bxn(offset);
		}

		public static int ReadInt(int offset)
		{
			return bxn(offset);
		}

		public static float ste(int offset)
		{
			return (float)Number(offset);
		}

		public static float GetFloat(int offset)
		{
			return ste(offset);
		}

		public static float ReadFloat(int offset)
		{
			return ste(offset);
		}

		public static float GetValue(int offset)
		{
			return ste(offset);
		}

		// Fills the array from the pool: element i is the value at offset + 4 * i.
		public static void InitializeArray(Array array, int offset)
		{
			Type type = array.GetType().GetElementType();
			for (int i = 0; i < array.Length; i++)
			{
				double value = Number(offset + 4 * i);
				if (type == typeof(int))
				{
					array.SetValue((int)value, i);
				}
				else if (type == typeof(float))
				{
					array.SetValue((float)value, i);
				}
				else
				{
					// Other element types use Convert.ChangeType, which throws when the double
					// cannot convert to that type.
					array.SetValue(Convert.ChangeType(value, type, CultureInfo.InvariantCulture), i);
				}
			}
		}

		public static void InitArray(Array array, int offset)
		{
			InitializeArray(array, offset);
		}

		public static void bxn(Array array, int offset)
		{
			InitializeArray(array, offset);
		}
	}
}
