/*
 * Holds five required int fields, tags 1 to 5, as a protobuf message: version, chartsRank,
 * chartsRankPoint and two counts. All are plain varints, and as required members each one is
 * written even when zero. An all-zero instance therefore still encodes as ten bytes, a one-byte
 * tag and a one-byte zero for each field.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="KachaVerCheckPacketRes")]
    public class KachaVerCheckPacketRes : IExtensible
    {
        private int _version;
        private int _chartsRank;
        private int _chartsRankPoint;
        private int _saleKachaSingleCount;
        private int _saleKachaTenCount;
        private IExtension extensionObject;

        /// <summary>
        /// TwosComplement keeps small positives short: version = 300 is the tag 0x08 followed by
        /// the varint AC 02, three bytes in all. Any negative value costs ten bytes after the tag.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="version", DataFormat=DataFormat.TwosComplement)]
        public int version
        {
            get { return  this._version; }
            set { this._version = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="chartsRank", DataFormat=DataFormat.TwosComplement)]
        public int chartsRank
        {
            get { return  this._chartsRank; }
            set { this._chartsRank = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="chartsRankPoint", DataFormat=DataFormat.TwosComplement)]
        public int chartsRankPoint
        {
            get { return  this._chartsRankPoint; }
            set { this._chartsRankPoint = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="saleKachaSingleCount", DataFormat=DataFormat.TwosComplement)]
        public int saleKachaSingleCount
        {
            get { return  this._saleKachaSingleCount; }
            set { this._saleKachaSingleCount = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="saleKachaTenCount", DataFormat=DataFormat.TwosComplement)]
        public int saleKachaTenCount
        {
            get { return  this._saleKachaTenCount; }
            set { this._saleKachaTenCount = value; }
        }

        /// <summary>
        /// Unknown fields read from the wire are stored here and written back out on the next
        /// serialization.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
