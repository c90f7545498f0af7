/*
 * Describes one entry with four required fields: int id, int playerId, int state and a nested
 * Partner message, at tags 1 to 4. The ints are varint-encoded and always written, and the Partner
 * sub-message is written length-prefixed.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="BattleHelper")]
    public class BattleHelper : IExtensible
    {
        private int _id;
        private int _playerId;
        /// <summary>
        /// Kept as a plain int; nothing in this class limits its range, so any value the sender
        /// sets is carried as it is.
        /// </summary>
        private int _state;
        /// <summary>
        /// Starts null, and no default instance is created, so a newly built BattleHelper has no
        /// partner until one is assigned.
        /// </summary>
        private Partner _partner;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
        public int id
        {
            get { return  this._id; }
            set { this._id = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="playerId", DataFormat=DataFormat.TwosComplement)]
        public int playerId
        {
            get { return  this._playerId; }
            set { this._playerId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="state", DataFormat=DataFormat.TwosComplement)]
        public int state
        {
            get { return  this._state; }
            set { this._state = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="partner", DataFormat=DataFormat.Default)]
        public Partner partner
        {
            get { return  this._partner; }
            set { this._partner = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
