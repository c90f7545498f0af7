/*
 * Replies with an int32 error code, a Pack message and an int32 gift state under tags 1 to 3, all
 * required and written in that order.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CobattleGetGiftPacketRes")]
    public class CobattleGetGiftPacketRes : IExtensible
    {
        private int _errorCode;
        private Pack _gift;
        private int _giftState;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        /// <summary>
        /// The gift is encoded as a nested, length-prefixed Pack message; the setter stores the
        /// reference as given.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="gift", DataFormat=DataFormat.Default)]
        public Pack gift
        {
            get { return  this._gift; }
            set { this._gift = value; }
        }

        /// <summary>
        /// giftState is a plain int32; its values are neither defined nor checked here.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="giftState", DataFormat=DataFormat.TwosComplement)]
        public int giftState
        {
            get { return  this._giftState; }
            set { this._giftState = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
