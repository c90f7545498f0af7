/*
 * Protobuf-net message describing one mine. It holds an id, a type, an owner given by id and by an
 * optional name, a state, a long endTime and a list of GuarderInfo entries. MineListPacketRes
 * carries a list of these. Every scalar except ownerName is required and always written, even at
 * its default.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    /// <summary>
    /// A treasure pit: its kind (0 money, 1 diamonds), its owner, whether it is being mined (state 1)
    /// until endTime, and the guarders at its places (locate 0 left, 1 right).
    /// </summary>
    [Serializable, ProtoBuf.ProtoContractAttribute(Name="Mine")]
    public class Mine : IExtensible
    {
        private int _id;
        private int _type;
        private int _ownerId;
        private string _ownerName;
        private int _state;
        private long _endTime;
        /// <summary>
        /// Readonly and never null. protobuf-net appends each decoded GuarderInfo to it, and an
        /// empty list writes nothing.
        /// </summary>
        private readonly System.Collections.Generic.List<GuarderInfo> _guarders = new System.Collections.Generic.List<GuarderInfo>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
        public int id
        {
            get { return  this._id; }
            set { this._id = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="type", DataFormat=DataFormat.TwosComplement)]
        public int type
        {
            get { return  this._type; }
            set { this._type = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="ownerId", DataFormat=DataFormat.TwosComplement)]
        public int ownerId
        {
            get { return  this._ownerId; }
            set { this._ownerId = value; }
        }

        /// <summary>
        /// The only optional scalar in this class. protobuf-net omits ownerName when it is null, so
        /// a reader gets null back, while an empty string is still written.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=false, Name="ownerName", DataFormat=DataFormat.Default)]
        public string ownerName
        {
            get { return  this._ownerName; }
            set { this._ownerName = value; }
        }

        /// <summary>
        /// Nothing in this class limits state or type to the values the summary lists. Any int is
        /// written and read back as is.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="state", DataFormat=DataFormat.TwosComplement)]
        public int state
        {
            get { return  this._state; }
            set { this._state = value; }
        }

        /// <summary>
        /// endTime is a long varint, written even when it is 0 because it is required.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(6, IsRequired=true, Name="endTime", DataFormat=DataFormat.TwosComplement)]
        public long endTime
        {
            get { return  this._endTime; }
            set { this._endTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(7, Name="guarders", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<GuarderInfo> guarders
        {
            get { return  this._guarders; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
