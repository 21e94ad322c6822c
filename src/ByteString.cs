using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace ApacheHBaseConnector
{
    /// <summary>
    /// Immutable wrapper around a byte array, used for row keys, column names and values.
    /// Compares by content, so it can be used as a key in dictionaries.
    /// </summary>
    internal sealed class ByteString : IEnumerable<byte>, IEnumerable, IEquatable<ByteString>
    {
      private readonly byte[] bytes;

      /// <summary>
      /// An empty instance.
      /// </summary>
      private static readonly ByteString EmptyInstance = new ByteString(new byte[0]);

      internal static ByteString Wrap(byte[] bytes)
      {
        return new ByteString(bytes);
      }

      private ByteString(byte[] bytes)
      {
          this.bytes = bytes;
      }

      public static ByteString Empty
      {
          get
          {
              return EmptyInstance;
          }
      }

      public int Length
      {
          get
          {
              return this.bytes.Length;
          }
      }

      /// <summary>
      /// Returns a copy of the underlying byte[].
      /// </summary>
      public byte[] ToArray()
      {
          return (byte[])this.bytes.Clone();
      }

      /// <summary>
      /// Encodes underlying byte[] to a base64'd string.
      /// </summary>
      /// <returns> base64 encoded string </returns>
      public string ToBase64String()
      {
          return Convert.ToBase64String(this.bytes);
      }

      /// <summary>
      /// Decode given base64-encoded string.
      /// </summary>
      /// <param name="encodedByteArray"> </param>
      /// <returns> decoded byte array </returns>
      public static ByteString FromBase64String(string encodedByteArray)
      {
        return encodedByteArray == "" ? Empty : new ByteString(Convert.FromBase64String(encodedByteArray));
      }

      public static ByteString CopyOf(params byte[] bytes)
      {
        return new ByteString((byte[]) bytes.Clone());
      }

      public static ByteString Slice(byte[] bytes, int offset, int length)
      {
        byte[] clone = new byte[length];
        ByteArrayHelper.CopyBytes(bytes, offset, clone, 0, length);
        return new ByteString(clone);
      }

      public string DecodeWith(Encoding cs)
      {
        return cs.GetString(this.bytes, 0, this.bytes.Length);
      }

      /// <returns> the bytes interpreted as a UTF-8 string. </returns>
      public string ToUtf8String()
      {
        return DecodeWith(Encoding.UTF8);
      }

      public IEnumerator<byte> GetEnumerator()
      {
        return ((IEnumerable<byte>)this.bytes).GetEnumerator();
      }

      IEnumerator System.Collections.IEnumerable.GetEnumerator()
      {
          return ((IEnumerable<byte>)this).GetEnumerator();
      }

      public ByteReader CreateReader()
      {
        return new ByteReader(this.bytes);
      }

      public static bool operator ==(ByteString a, ByteString b)
      {
        if (object.ReferenceEquals(a, b))
        {
            return true;
        }
        if (object.ReferenceEquals(a, null) || object.ReferenceEquals(b, null))
        {
            return false;
        }

        if (a.bytes.Length != b.bytes.Length)
        {
            return false;
        }

        for (int i = 0; i < a.Length; i++)
        {
            if (b.bytes[i] != a.bytes[i])
            {
                return false;
            }
        }
        return true;
      }

      public static bool operator !=(ByteString a, ByteString b)
      {
        return !(a == b);
      }

      public override bool Equals(Object o)
      {
        return this == o as ByteString;
      }

      public override int GetHashCode()
      {
        int result = 23;
        foreach (byte b in bytes)
        {
          result = (result << 8) | b;
        }
        return result;
      }

      public bool Equals(ByteString that)
      {
        return this == that;
      }

      internal void WriteTo(ByteSink output)
      {
    	  output.Write(this.bytes, 0, this.bytes.Length);
      }
    }
}
