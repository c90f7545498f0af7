/*
 * A package message holding a package id, an Acquisition, a lucky flag, a double count, and two
 * repeated fields: lucky packs and activity bonuses. The four single fields are required. The two
 * lists are repeated fields read into readonly lists. IsLucky converts the integer flag to a bool.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="Package")]
    public class Package : IExtensible
    {
        private int _packageId;
        /// <summary>
        /// Starts as an empty Acquisition, so acquisition is non-null when a package is built or
        /// when field 2 is missing.
        /// </summary>
        private Acquisition _acquisition = new Acquisition();
        private int _isLucky;
        private int _doubleCount;
        /// <summary>
        /// Both lists are getter-only, and protobuf-net appends into them. An empty list writes no
        /// bytes and reads back empty.
        /// </summary>
        private readonly System.Collections.Generic.List<Pack> _luckyPack = new System.Collections.Generic.List<Pack>();
        private readonly System.Collections.Generic.List<ActivityBonus> _activityBonus = new System.Collections.Generic.List<ActivityBonus>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="packageId", DataFormat=DataFormat.TwosComplement)]
        public int packageId
        {
            get { return  this._packageId; }
            set { this._packageId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="acquisition", DataFormat=DataFormat.Default)]
        public Acquisition acquisition
        {
            get { return  this._acquisition; }
            set { this._acquisition = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="isLucky", DataFormat=DataFormat.TwosComplement)]
        public int isLucky
        {
            get { return  this._isLucky; }
            set { this._isLucky = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="doubleCount", DataFormat=DataFormat.TwosComplement)]
        public int doubleCount
        {
            get { return  this._doubleCount; }
            set { this._doubleCount = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, Name="luckyPack", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<Pack> luckyPack
        {
            get { return  this._luckyPack; }
        }

        [ProtoBuf.ProtoMemberAttribute(6, Name="activityBonus", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<ActivityBonus> activityBonus
        {
            get { return  this._activityBonus; }
        }

        public bool IsLucky()
        {
            // Any non-zero value counts as lucky: 1 and -1 both give true, and only 0 gives false.
            return this.isLucky != 0;
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
