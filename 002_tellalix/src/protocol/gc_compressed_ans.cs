/*
 * Holds a message body as one growable byte array and moves it to and from a stream through
 * Internal's byte-array routines. Copy and merge append to or replace that array, and Size
 * predicts its encoded length.
 */
using System;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    //Compress된 packet 구조체
    public class gc_compressed_ans : IObjectBase
    {
        public gc_compressed_ans() 
        {
        }
        public gc_compressed_ans(gc_compressed_ans from)
        {
            MergeFrom(from);
        }

        /// <summary>
        /// One static TypeInfo is shared by every instance, and RuntimeTypeInfo hands back that
        /// same object.
        /// </summary>
        private static TypeInfo gc_compressed_ansTypeInfo_ = new TypeInfo(57992115, 1, "tellalix.protocol.gc_compressed_ans");
        public static TypeInfo StaticTypeInfo()
        {
            return gc_compressed_ansTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new gc_compressed_ans();
        }

        public IObjectBase Clone()
        {
            return new gc_compressed_ans(this);
        }

        public void Clear()
        {
            // Resizing to zero swaps in an empty array rather than null, so Size, MergeFrom and
            // AddData keep working after a Clear.
            Array.Resize(ref this.data_, 0);
        }

        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            int ret = 0;
            ret += sizeof(UInt32);
            // Size counts a UInt32 length plus one byte per element. For example, 10 bytes of data
            // gives 4 + 10 = 14.
            ret += sizeof(byte)*this.data_.Length;
            return ret;
        }

        public void CopyFrom(IObjectBase from)
        {
            this.CopyFrom((gc_compressed_ans)from);
        }

        public void CopyFrom(gc_compressed_ans from)
        {
            if (from == this) return;

            this.Clear();
            this.MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((gc_compressed_ans)from);
        }

        public void MergeFrom(gc_compressed_ans from)
        {
            if (from == this) return;

            // Merging appends rather than replaces. With 3 bytes here and 2 in from, the array
            // grows to 5 and from's bytes land at indexes 3 and 4.
            int oldSize = this.data_.Length;

            Array.Resize(ref this.data_, this.data_.Length + from.data_.Length);
            Array.Copy((Array)from.data_, 0, (Array)this.data_, oldSize, from.data_.Length);
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);

            if (Internal.Serialize(writer, this.data_) == false)
                return false;
            return true;
        }

        public bool Deserialize(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);

            // Through out, data_ is replaced by the array read from the stream, whatever it held
            // before.
            if (Internal.Deserialize(reader, out this.data_) == false)
                return false;
            return true;
        }

        public byte[] GetData()
        {
            // This returns the internal array itself, so writes through it change this message.
            return this.data_;
        }

        public byte GetData(int index)
        {
            return this.data_[index];
        }

        public void SetData(int index, byte value)
        {
            this.data_[index] = value;
        }

        public void SetData(byte[] value)
        {
            // The caller's array is kept, not copied. A null here makes the next Size, MergeFrom
            // or AddData throw when it reads Length.
            this.data_ = value;
        }

        public void AddData(byte value)
        {
            // Each call allocates a new array one element longer and copies the old contents into
            // it. Adding n bytes one at a time therefore copies on the order of n² bytes.
            Array.Resize(ref this.data_, this.data_.Length + 1);
            this.data_[this.data_.Length -1] = value;
        }

        private byte[] data_ = new byte[0];
    }
}
