// Stand-in for Xamarin's Java.Lang (Object, Integer, JavaSystem), Java.Util (Locale, UUID) and Java.Nio (ByteBuffer), for running the app here.
using System;

namespace Java.Lang
{
    /// <summary>
    /// Dispose does nothing here, whereas Xamarin's Java.Lang.Object.Dispose releases the object's
    /// Java peer.
    /// </summary>
    public class Object : IDisposable
    {
        object value;
        public Object() { }
        public void Dispose() { }
        public override string ToString() => value?.ToString() ?? base.ToString();
        public static implicit operator Object(string s) => s == null ? null : new Object { value = s };
        public static implicit operator Object(int i) => new Object { value = i };
        public static explicit operator int(Object o) => (int)o.value;
    }

    public sealed class Integer : Object
    {
        readonly int v;
        public Integer(int value) { v = value; }
        public override bool Equals(object obj) => obj is Integer i && i.v == v;
        public override int GetHashCode() => v;
        public override string ToString() => v.ToString();
    }

    public static class JavaSystem
    {
        /// <summary>
        /// This runs a .NET garbage collection, where Android's JavaSystem.Gc asks the Java runtime
        /// to collect.
        /// </summary>
        public static void Gc() => GC.Collect();
    }
}

namespace Java.Util
{
    public sealed class UUID : Java.Lang.Object
    {
        readonly Guid id;
        UUID(Guid id) { this.id = id; }
        public static UUID FromString(string name) => new UUID(Guid.Parse(name));
        public override string ToString() => id.ToString();
    }

    public class Locale : Java.Lang.Object
    {
        public string Language { get; private set; }
        public static Locale Default
        {
            get
            {
                // The language comes from the LANG environment variable, falling back to "en",
                // instead of from the device's locale setting.
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                lang = lang.Split('_', '.', '-', '@')[0].ToLowerInvariant();
                return new Locale { Language = lang.Length == 2 ? lang : "en" };
            }
        }
    }
}

namespace Java.Nio
{
    public sealed class ByteOrder : Java.Lang.Object
    {
        public static readonly ByteOrder BigEndian = new ByteOrder(), LittleEndian = new ByteOrder();
        public static ByteOrder NativeOrder() => BitConverter.IsLittleEndian ? LittleEndian : BigEndian;
    }

    public abstract class Buffer : Java.Lang.Object
    {
        protected int position;
        public Buffer Rewind() { position = 0; return this; }
    }

    public sealed class ByteBuffer : Buffer
    {
        readonly byte[] data;
        ByteOrder order = ByteOrder.BigEndian;
        ByteBuffer(int capacity) { data = new byte[capacity]; }
        public static ByteBuffer AllocateDirect(int capacity) => new ByteBuffer(capacity);
        public ByteBuffer Order(ByteOrder bo) { order = bo; return this; }
        public int Capacity() => data.Length;
        public ByteBuffer Put(byte[] src) { src.CopyTo(data, position); position += src.Length; return this; }
        /// <summary>
        /// An index that leaves fewer than four bytes throws ArgumentOutOfRangeException here, not
        /// Java's IndexOutOfBoundsException.
        /// </summary>
        public float GetFloat(int index)
        {
            int bits = System.Buffers.Binary.BinaryPrimitives.ReadInt32LittleEndian(data.AsSpan(index));
            return BitConverter.Int32BitsToSingle(order == ByteOrder.LittleEndian ? bits : System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(bits));
        }
        public ByteBuffer PutFloat(int index, float value)
        {
            int bits = BitConverter.SingleToInt32Bits(value);
            System.Buffers.Binary.BinaryPrimitives.WriteInt32LittleEndian(data.AsSpan(index), order == ByteOrder.LittleEndian ? bits : System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(bits));
            return this;
        }
    }
}
