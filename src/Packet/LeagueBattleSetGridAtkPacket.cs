/*
 * Request message that names a team by teamId, a grid by gridIndex and an action code, and carries
 * a list of partner ids. The three scalar fields are required, and the list is optional and
 * repeated.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueBattleSetGridAtkPacket")]
    public class LeagueBattleSetGridAtkPacket : IExtensible
    {
        private long _teamId;
        private int _gridIndex;
        private int _action;
        /// <summary>
        /// The list is readonly and created with the object, so partnerId is never null. Callers
        /// fill it in place because no setter can replace it.
        /// </summary>
        private readonly System.Collections.Generic.List<long> _partnerId = new System.Collections.Generic.List<long>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="teamId", DataFormat=DataFormat.TwosComplement)]
        public long teamId
        {
            get { return  this._teamId; }
            set { this._teamId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="gridIndex", DataFormat=DataFormat.TwosComplement)]
        public int gridIndex
        {
            get { return  this._gridIndex; }
            set { this._gridIndex = value; }
        }

        /// <summary>
        /// action is a plain int, so the wire accepts any value without checking it against a named
        /// set.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="action", DataFormat=DataFormat.TwosComplement)]
        public int action
        {
            get { return  this._action; }
            set { this._action = value; }
        }

        /// <summary>
        /// The list is neither required nor packed. An empty list writes nothing, and each id is
        /// written as its own tag 4 entry. When protobuf-net merges into an existing instance, it
        /// adds items to this same list, so any ids already present remain.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, Name="partnerId", DataFormat=DataFormat.TwosComplement)]
        public System.Collections.Generic.List<long> partnerId
        {
            get { return  this._partnerId; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
