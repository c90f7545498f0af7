/*
 * Message holding a long holyTreasureId and an int id on the wire. It also has two members that
 * protobuf-net never sends: a detail lookup and the IsNew flag.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="HolyTreasure")]
    public class HolyTreasure : IExtensible
    {
        private long _holyTreasureId;
        private int _id;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="holyTreasureId", DataFormat=DataFormat.TwosComplement)]
        public long holyTreasureId
        {
            get { return  this._holyTreasureId; }
            set { this._holyTreasureId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
        public int id
        {
            get { return  this._id; }
            set { this._id = value; }
        }

        /// <summary>
        /// Recomputed on every read by asking holyTreasureService for the data matching
        /// holyTreasureId, so it follows any change to that id. JsonIgnore keeps it out of JSON
        /// output.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public HallowsData detail
        {
            get { return TeldatiaModuleManager.dataModule.holyTreasureService.GetHolyTreasureData(this.holyTreasureId); }
        }

        /// <summary>
        /// Set on a holy treasure just gained, until the player has looked at the list.
        /// </summary>
        public bool IsNew { get; set; }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
