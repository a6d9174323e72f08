// Stand-in for CodeStage.AntiCheat.ObscuredTypes (Anti-Cheat Toolkit): numbers kept masked in memory
// (xor with a random per-value key; floats through their bits), read and written through implicit
// conversions, so arithmetic, ++/--, += and comparisons work on the plain value. default() is zero/false.
using System;
using System.Globalization;
using System.Threading;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    internal static class ObscuredKeys
    {
        private static readonly ThreadLocal<Random> random = new ThreadLocal<Random>(() => new Random(Guid.NewGuid().GetHashCode()));

        public static int Next()
        {
            return random.Value.Next(int.MinValue, int.MaxValue);
        }
    }

    /// <summary>
    /// The toolkit's ObscuredInt also keeps a decoy copy of the value and reports a mismatch to
    /// ObscuredCheatingDetector; these stubs keep only the key and the masked value and never
    /// detect cheating.
    /// </summary>
    [Serializable]
    public struct ObscuredInt : IEquatable<ObscuredInt>
    {
        private int currentCryptoKey;

        private int hiddenValue;

        private ObscuredInt(int value)
        {
            currentCryptoKey = ObscuredKeys.Next();
            hiddenValue = value ^ currentCryptoKey;
        }

        private int GetDecrypted()
        {
            return hiddenValue ^ currentCryptoKey;
        }

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt(value);
        }

        public static implicit operator int(ObscuredInt value)
        {
            return value.GetDecrypted();
        }

        public bool Equals(ObscuredInt other)
        {
            return GetDecrypted() == other.GetDecrypted();
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredInt && Equals((ObscuredInt)obj);
        }

        public override int GetHashCode()
        {
            return GetDecrypted().GetHashCode();
        }

        public override string ToString()
        {
            return GetDecrypted().ToString(CultureInfo.InvariantCulture);
        }
    }

    [Serializable]
    public struct ObscuredFloat : IEquatable<ObscuredFloat>
    {
        private int currentCryptoKey;

        private int hiddenValue;

        private ObscuredFloat(float value)
        {
            currentCryptoKey = ObscuredKeys.Next();
            hiddenValue = BitConverter.SingleToInt32Bits(value) ^ currentCryptoKey;
        }

        private float GetDecrypted()
        {
            return BitConverter.Int32BitsToSingle(hiddenValue ^ currentCryptoKey);
        }

        public static implicit operator ObscuredFloat(float value)
        {
            return new ObscuredFloat(value);
        }

        public static implicit operator float(ObscuredFloat value)
        {
            return value.GetDecrypted();
        }

        public bool Equals(ObscuredFloat other)
        {
            return GetDecrypted().Equals(other.GetDecrypted());
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredFloat && Equals((ObscuredFloat)obj);
        }

        public override int GetHashCode()
        {
            return GetDecrypted().GetHashCode();
        }

        public override string ToString()
        {
            return GetDecrypted().ToString(CultureInfo.InvariantCulture);
        }
    }

    [Serializable]
    public struct ObscuredBool : IEquatable<ObscuredBool>
    {
        private byte currentCryptoKey;

        private int hiddenValue;

        private ObscuredBool(bool value)
        {
            currentCryptoKey = (byte)(ObscuredKeys.Next() | 1);
            hiddenValue = (value ? 213 : 181) ^ currentCryptoKey;
        }

        private bool GetDecrypted()
        {
            return (hiddenValue ^ currentCryptoKey) == 213;
        }

        /// <summary>
        /// Only the conversion from bool is declared here; the toolkit's ObscuredBool also converts
        /// implicitly back to bool, so this stub gives no way to read a plain bool out again.
        /// </summary>
        public static implicit operator ObscuredBool(bool value)
        {
            return new ObscuredBool(value);
        }

        public bool Equals(ObscuredBool other)
        {
            return GetDecrypted() == other.GetDecrypted();
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredBool && Equals((ObscuredBool)obj);
        }

        public override int GetHashCode()
        {
            return GetDecrypted().GetHashCode();
        }

        public override string ToString()
        {
            return GetDecrypted().ToString();
        }
    }
}
