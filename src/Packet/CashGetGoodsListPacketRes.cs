/*
 * Models a protobuf-net message of one required int errorCode followed by two repeated sub-message
 * lists: CashGoods under tag 2 and CashGoodsActivity under tag 3.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CashGetGoodsListPacketRes")]
    public class CashGetGoodsListPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// Both lists are readonly and getter-only, so they are never null and callers fill them
        /// with Add before serializing; a list with zero entries emits no bytes for its tag.
        /// </summary>
        private readonly System.Collections.Generic.List<CashGoods> _cashGoods = new System.Collections.Generic.List<CashGoods>();
        /// <summary>
        /// Nothing in this class links an activity entry to a CashGoods entry by index or by id.
        /// </summary>
        private readonly System.Collections.Generic.List<CashGoodsActivity> _cashGoodsActivity = new System.Collections.Generic.List<CashGoodsActivity>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, Name="cashGoods", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<CashGoods> cashGoods
        {
            get { return this._cashGoods; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, Name="cashGoodsActivity", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<CashGoodsActivity> cashGoodsActivity
        {
            get { return this._cashGoodsActivity; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
