/*
 * Protobuf-net message of three required integers, sequence, lv and starRank, numbered 1 to 3.
 * Each is varint-encoded, and unrecognised fields are kept in the extension object.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="TalentTree")]
    public class TalentTree : IExtensible
    {
        private int _sequence;
        private int _lv;
        private int _starRank;
        private IExtension extensionObject;

        /// <summary>
        /// TwosComplement writes a plain varint: a sequence of 5 becomes the tag byte 0x08 followed
        /// by one byte 0x05, while a negative value such as -1 costs ten bytes.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="sequence", DataFormat=DataFormat.TwosComplement)]
        public int sequence
        {
            get { return  this._sequence; }
            set { this._sequence = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="lv", DataFormat=DataFormat.TwosComplement)]
        public int lv
        {
            get { return  this._lv; }
            set { this._lv = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="starRank", DataFormat=DataFormat.TwosComplement)]
        public int starRank
        {
            get { return  this._starRank; }
            set { this._starRank = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
