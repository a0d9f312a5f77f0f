// Stand-in for SpringCat.NET.Wave, the runtime behind the generated protocol classes of
// 002_tellalix: IObjectBase, TypeInfo and the Internal encoders. The wire format follows the
// classes' own Size() code: little-endian, no tags, nested objects inline, byte[] as a uint32
// count then the bytes; strings as a uint32 byte length then UTF-16LE (Unicode) or UTF-8.
using System;
using System.IO;
using System.Text;

namespace SpringCat.NET.Wave
{
    public interface IObjectBase
    {
        TypeInfo RuntimeTypeInfo();
        int Size();
        bool Serialize(Stream stream);
        bool Deserialize(Stream stream);
    }

    public class TypeInfo
    {
        public TypeInfo(uint id, int version, string name)
        {
            Id = id;
        }

        public uint Id { get; private set; }
    }

    public static class Internal
    {
        public static int Size(short value) { return sizeof(short); }
        public static int Size(long value) { return sizeof(long); }
        public static int Size(IObjectBase value) { return value.Size(); }

        public static bool Serialize(BinaryWriter writer, short value) { writer.Write(value); return true; }
        public static bool Serialize(BinaryWriter writer, int value) { writer.Write(value); return true; }
        public static bool Serialize(BinaryWriter writer, uint value) { writer.Write(value); return true; }
        public static bool Serialize(BinaryWriter writer, long value) { writer.Write(value); return true; }

        public static bool Serialize(BinaryWriter writer, byte[] value)
        {
            writer.Write((uint)value.Length);
            writer.Write(value);
            return true;
        }

        public static bool Serialize(BinaryWriter writer, IObjectBase value)
        {
            writer.Flush();
            return value.Serialize(writer.BaseStream);
        }

        public static bool Deserialize(BinaryReader reader, out short value)
        {
            value = 0;
            return Read(reader, 2, () => reader.ReadInt16(), ref value);
        }

        public static bool Deserialize(BinaryReader reader, out int value)
        {
            value = 0;
            return Read(reader, 4, () => reader.ReadInt32(), ref value);
        }

        public static bool Deserialize(BinaryReader reader, out uint value)
        {
            value = 0;
            return Read(reader, 4, () => reader.ReadUInt32(), ref value);
        }

        public static bool Deserialize(BinaryReader reader, out long value)
        {
            value = 0;
            return Read(reader, 8, () => reader.ReadInt64(), ref value);
        }

        public static bool Deserialize(BinaryReader reader, out byte[] value)
        {
            value = new byte[0];
            uint count;
            if (!Deserialize(reader, out count)) return false;
            byte[] bytes = reader.ReadBytes((int)Math.Min(count, int.MaxValue));
            if (bytes.Length != count) return false;
            value = bytes;
            return true;
        }

        public static bool Deserialize(BinaryReader reader, IObjectBase value)
        {
            return value.Deserialize(reader.BaseStream);
        }

        public static int SizeUnicodeString(string value) { return sizeof(uint) + (value == null ? 0 : Encoding.Unicode.GetByteCount(value)); }
        public static int SizeUTF8String(string value) { return sizeof(uint) + (value == null ? 0 : Encoding.UTF8.GetByteCount(value)); }

        public static bool SerializeUnicodeString(BinaryWriter writer, string value) { return WriteString(writer, value, Encoding.Unicode); }
        public static bool SerializeUTF8String(BinaryWriter writer, string value) { return WriteString(writer, value, Encoding.UTF8); }

        public static bool DeserializeUnicodeString(BinaryReader reader, out string value) { return ReadString(reader, Encoding.Unicode, out value); }
        public static bool DeserializeUTF8String(BinaryReader reader, out string value) { return ReadString(reader, Encoding.UTF8, out value); }

        private static bool WriteString(BinaryWriter writer, string value, Encoding encoding)
        {
            byte[] bytes = value == null ? new byte[0] : encoding.GetBytes(value);
            return Serialize(writer, bytes);
        }

        private static bool ReadString(BinaryReader reader, Encoding encoding, out string value)
        {
            value = null;
            byte[] bytes;
            if (!Deserialize(reader, out bytes)) return false;
            value = encoding.GetString(bytes);
            return true;
        }

        private static bool Read<T>(BinaryReader reader, int size, Func<T> read, ref T value)
        {
            try
            {
                value = read();
                return true;
            }
            catch (EndOfStreamException)
            {
                return false;
            }
        }
    }
}
