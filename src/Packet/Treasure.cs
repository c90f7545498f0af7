/*
 * Protobuf-net message with an int id, a long treasureId and an int starRank as fields 1 to 3. It
 * also has a computed detail property that is not part of the wire format.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="Treasure")]
    public class Treasure : IExtensible
    {
        private int _id;
        private long _treasureId;
        private int _starRank;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
        public int id
        {
            get { return  this._id; }
            set { this._id = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="treasureId", DataFormat=DataFormat.TwosComplement)]
        public long treasureId
        {
            get { return  this._treasureId; }
            set { this._treasureId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="starRank", DataFormat=DataFormat.TwosComplement)]
        public int starRank
        {
            get { return  this._starRank; }
            set { this._starRank = value; }
        }

        /// <summary>
        /// JsonIgnore keeps detail out of Newtonsoft JSON output, and without a ProtoMember it is
        /// never written by protobuf-net either. Each read asks the treasure service again using
        /// the current treasureId; nothing is cached here.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public TreasureData detail
        {
            get { return TeldatiaModuleManager.dataModule.treasureService.GetTreasureData(this.treasureId); }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
