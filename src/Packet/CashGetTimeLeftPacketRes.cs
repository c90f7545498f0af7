/*
 * Returns an int errorCode and a 64-bit timeLeft, both as required protobuf-net varints.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CashGetTimeLeftPacketRes")]
    public class CashGetTimeLeftPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// timeLeft is held as a long, so values above int.MaxValue (2,147,483,647) survive the
        /// round trip; a positive value below 2^35 still fits in five varint bytes.
        /// </summary>
        private long _timeLeft;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="timeLeft", DataFormat=DataFormat.TwosComplement)]
        public long timeLeft
        {
            get { return  this._timeLeft; }
            set { this._timeLeft = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
