/*
 * Describes one league as a nested protobuf message with seven required fields at tags 1 to 7: an
 * id, name, level, member count, the president's name and level, and a description.
 * LeagueGetListPacketRes, LeagueSearchPacketRes and LeagueGetInfomationPacketRes all embed it, so
 * a change to its tags or types changes all of them.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueInfo")]
    public class LeagueInfo : IExtensible
    {
        private int _id;
        private string _name;
        private int _lv;
        private int _memberCount;
        private string _presidentName;
        private int _presidentLv;
        private string _description;
        private IExtension extensionObject;

        /// <summary>
        /// Ints use TwosComplement, a plain varint: an id of 300 encodes as the two bytes 0xAC
        /// 0x02.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
        public int id
        {
            get { return  this._id; }
            set { this._id = value; }
        }

        /// <summary>
        /// Strings are length-delimited UTF-8; because the field is required, an empty name is
        /// still written as a zero-length value.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="name", DataFormat=DataFormat.Default)]
        public string name
        {
            get { return  this._name; }
            set { this._name = value; }
        }

        /// <summary>
        /// lv, memberCount and presidentLv all follow the same rule: they are required varints, so
        /// 0 is sent rather than omitted.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="lv", DataFormat=DataFormat.TwosComplement)]
        public int lv
        {
            get { return  this._lv; }
            set { this._lv = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="memberCount", DataFormat=DataFormat.TwosComplement)]
        public int memberCount
        {
            get { return  this._memberCount; }
            set { this._memberCount = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="presidentName", DataFormat=DataFormat.Default)]
        public string presidentName
        {
            get { return  this._presidentName; }
            set { this._presidentName = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(6, IsRequired=true, Name="presidentLv", DataFormat=DataFormat.TwosComplement)]
        public int presidentLv
        {
            get { return  this._presidentLv; }
            set { this._presidentLv = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(7, IsRequired=true, Name="description", DataFormat=DataFormat.Default)]
        public string description
        {
            get { return  this._description; }
            set { this._description = value; }
        }

        /// <summary>
        /// An explicit interface member, reached only through IExtensible; it creates the extension
        /// store on demand when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
