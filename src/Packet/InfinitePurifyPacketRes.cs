/*
 * A protobuf-net reply carrying an errorCode, two link counters and a nested Acquisition reward,
 * all required. The reward field starts as a new Acquisition, so a freshly built reply exposes a
 * non-null reward unless a caller assigns null.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="InfinitePurifyPacketRes")]
    public class InfinitePurifyPacketRes : IExtensible
    {
        private int _errorCode;
        private int _linkCount;
        private int _newRewardLink;
        /// <summary>
        /// Initialized here so readers can use reward without a null check; when reading,
        /// protobuf-net merges a received reward into this existing instance.
        /// </summary>
        private Acquisition _reward = new Acquisition();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        /// <summary>
        /// linkCount and newRewardLink are independent required ints; neither is derived from the
        /// other in this class.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="linkCount", DataFormat=DataFormat.TwosComplement)]
        public int linkCount
        {
            get { return  this._linkCount; }
            set { this._linkCount = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="newRewardLink", DataFormat=DataFormat.TwosComplement)]
        public int newRewardLink
        {
            get { return  this._newRewardLink; }
            set { this._newRewardLink = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="reward", DataFormat=DataFormat.Default)]
        public Acquisition reward
        {
            get { return  this._reward; }
            set { this._reward = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
