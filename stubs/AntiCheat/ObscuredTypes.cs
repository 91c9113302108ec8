// Stand-in for the Anti-Cheat Toolkit's obscured types (CodeStage.AntiCheat.ObscuredTypes):
// each value is kept in memory XOR-ed with a random key of its own instance.
using System;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    internal static class ObscuredKeys
    {
        private static readonly System.Random Source = new System.Random();

        public static long Next()
        {
            lock (Source)
            {
                return Source.NextInt64(1, long.MaxValue);
            }
        }
    }

    /// <summary>
    /// Holds only the key and the XOR-ed value, as every struct here does (ObscuredVector3 through
    /// its ObscuredFloats); the toolkit's obscured types also keep a plain fake copy that their
    /// cheating detector compares against on read to notice memory edits, which nothing in this
    /// stub does.
    /// </summary>
    public struct ObscuredInt
    {
        private int _key;
        private int _hidden;

        public ObscuredInt(int value)
        {
            _key = (int)ObscuredKeys.Next();
            _hidden = value ^ _key;
        }

        public static implicit operator int(ObscuredInt value)
        {
            return value._hidden ^ value._key;
        }

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt(value);
        }

        public static ObscuredInt operator ++(ObscuredInt value)
        {
            return new ObscuredInt((int)value + 1);
        }

        public override string ToString()
        {
            return ((int)this).ToString();
        }
    }

    public struct ObscuredLong
    {
        private long _key;
        private long _hidden;

        public ObscuredLong(long value)
        {
            _key = ObscuredKeys.Next();
            _hidden = value ^ _key;
        }

        public static implicit operator long(ObscuredLong value)
        {
            return value._hidden ^ value._key;
        }

        public static implicit operator ObscuredLong(long value)
        {
            return new ObscuredLong(value);
        }

        public override string ToString()
        {
            return ((long)this).ToString();
        }

        public string ToString(string format)
        {
            return ((long)this).ToString(format);
        }

        public string ToString(string format, IFormatProvider provider)
        {
            return ((long)this).ToString(format, provider);
        }
    }

    public struct ObscuredFloat
    {
        private int _key;
        private int _hidden;

        public ObscuredFloat(float value)
        {
            _key = (int)ObscuredKeys.Next();
            _hidden = BitConverter.SingleToInt32Bits(value) ^ _key;
        }

        public static implicit operator float(ObscuredFloat value)
        {
            return BitConverter.Int32BitsToSingle(value._hidden ^ value._key);
        }

        public static implicit operator ObscuredFloat(float value)
        {
            return new ObscuredFloat(value);
        }

        public override string ToString()
        {
            return ((float)this).ToString();
        }
    }

    public struct ObscuredBool
    {
        private byte _key;
        private byte _hidden;

        public ObscuredBool(bool value)
        {
            _key = (byte)(ObscuredKeys.Next() | 1);
            _hidden = (byte)((value ? 1 : 0) ^ _key);
        }

        public static implicit operator bool(ObscuredBool value)
        {
            return (value._hidden ^ value._key) != 0;
        }

        public static implicit operator ObscuredBool(bool value)
        {
            return new ObscuredBool(value);
        }

        public override string ToString()
        {
            return ((bool)this).ToString();
        }
    }

    /// <summary>
    /// Gives its components back only one at a time through x, y and z; the toolkit's
    /// ObscuredVector3 also converts implicitly back to a whole Vector3.
    /// </summary>
    public struct ObscuredVector3
    {
        private ObscuredFloat _x;
        private ObscuredFloat _y;
        private ObscuredFloat _z;

        public ObscuredVector3(Vector3 value)
        {
            _x = value.x;
            _y = value.y;
            _z = value.z;
        }

        public float x
        {
            get { return _x; }
        }

        public float y
        {
            get { return _y; }
        }

        public float z
        {
            get { return _z; }
        }

        public static implicit operator ObscuredVector3(Vector3 value)
        {
            return new ObscuredVector3(value);
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }

    public sealed class ObscuredString
    {
        // The type-wide key that GetEncrypted uses, so the same text always gives the same result.
        private const string TypeKey = "4441";

        private readonly char[] _key;
        private readonly char[] _hidden;

        public ObscuredString(string value)
        {
            value = value ?? string.Empty;
            _key = new char[value.Length];
            _hidden = new char[value.Length];
            for (int i = 0; i < value.Length; i++)
            {
                _key[i] = (char)(ObscuredKeys.Next() & 0xFFFF);
                _hidden[i] = (char)(value[i] ^ _key[i]);
            }
        }

        private string Plain
        {
            get
            {
                var chars = new char[_hidden.Length];
                for (int i = 0; i < chars.Length; i++)
                    chars[i] = (char)(_hidden[i] ^ _key[i]);
                return new string(chars);
            }
        }

        /// <summary>
        /// The text encrypted with the type-wide key, not the instance's own.
        /// </summary>
        public string GetEncrypted()
        {
            var plain = Plain;
            var builder = new StringBuilder(plain.Length);
            for (int i = 0; i < plain.Length; i++)
                builder.Append((char)(plain[i] ^ TypeKey[i % TypeKey.Length]));
            return builder.ToString();
        }

        public static implicit operator ObscuredString(string value)
        {
            return value == null ? null : new ObscuredString(value);
        }

        public static implicit operator string(ObscuredString value)
        {
            return ReferenceEquals(value, null) ? null : value.Plain;
        }

        public static bool operator ==(ObscuredString a, ObscuredString b)
        {
            return (string)a == (string)b;
        }

        public static bool operator !=(ObscuredString a, ObscuredString b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredString other && this == other;
        }

        public override int GetHashCode()
        {
            return Plain.GetHashCode();
        }

        public override string ToString()
        {
            return Plain;
        }
    }
}
