/*
 * Server's answer to the cooldown clear request: an error code and the next battle time. Both
 * members are marked required, so protobuf-net always writes them, even when zero.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="UseCdClearPacketRes")]
    public class UseCdClearPacketRes : IExtensible
    {
        private int _errorCode;
        private long _nextBattleTime;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        /// <summary>
        /// Sent as a varint of a long, so values beyond the int range fit. A negative value takes
        /// ten bytes on the wire.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="nextBattleTime", DataFormat=DataFormat.TwosComplement)]
        public long nextBattleTime
        {
            get { return  this._nextBattleTime; }
            set { this._nextBattleTime = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
