/*
 * Replies with an int32 error code, an int64 party token, an int32 index and an int64 task id
 * under tags 1 to 4, all required. Every field is written even when zero, so a failed reply still
 * carries a token, index and task id, which are 0 if the sender never set them.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CobattleJoinPacketRes")]
    public class CobattleJoinPacketRes : IExtensible
    {
        private int _errorCode;
        private long _partyToken;
        private int _index;
        private long _taskId;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="partyToken", DataFormat=DataFormat.TwosComplement)]
        public long partyToken
        {
            get { return  this._partyToken; }
            set { this._partyToken = value; }
        }

        /// <summary>
        /// Nothing here bounds the index; a negative value encodes as ten bytes.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="index", DataFormat=DataFormat.TwosComplement)]
        public int index
        {
            get { return  this._index; }
            set { this._index = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="taskId", DataFormat=DataFormat.TwosComplement)]
        public long taskId
        {
            get { return  this._taskId; }
            set { this._taskId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
