/*
 * Protobuf-net reply with six required int fields: an error code and five values named after login
 * and sign state. Every field is a TwosComplement varint and, being required, is written even at
 * zero, so each reply carries all of tags 1 to 6.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="DailyRewardListPacketRes")]
    public class DailyRewardListPacketRes : IExtensible
    {
        /// <summary>
        /// The order of these fields does not matter; the tag numbers in the attributes below fix
        /// the wire layout.
        /// </summary>
        private int _errorCode;
        private int _loginCount;
        private int _signState;
        private int _monthIndex;
        private int _serialLoginState;
        private int _backSignCount;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        /// <summary>
        /// Example: a loginCount of 0 is still encoded as two bytes, the key for field 2 and a zero
        /// varint, because IsRequired stops default values from being omitted.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="loginCount", DataFormat=DataFormat.TwosComplement)]
        public int loginCount
        {
            get { return  this._loginCount; }
            set { this._loginCount = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="signState", DataFormat=DataFormat.TwosComplement)]
        public int signState
        {
            get { return  this._signState; }
            set { this._signState = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="monthIndex", DataFormat=DataFormat.TwosComplement)]
        public int monthIndex
        {
            get { return  this._monthIndex; }
            set { this._monthIndex = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="serialLoginState", DataFormat=DataFormat.TwosComplement)]
        public int serialLoginState
        {
            get { return  this._serialLoginState; }
            set { this._serialLoginState = value; }
        }

        /// <summary>
        /// Tag 6 is the highest in use. A new field needs a fresh number, since reusing one would
        /// mix values with older readers.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(6, IsRequired=true, Name="backSignCount", DataFormat=DataFormat.TwosComplement)]
        public int backSignCount
        {
            get { return  this._backSignCount; }
            set { this._backSignCount = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
