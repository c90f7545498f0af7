/*
 * Returns a required errorCode at tag 1 and a required Acquisition item at tag 2.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="BuyGoodsPacketRes")]
    public class BuyGoodsPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// Initialised to a fresh Acquisition, so item is never null on a new instance, unlike the
        /// Acquisition fields in BattleResultPacketRes; the setter can still replace it.
        /// </summary>
        private Acquisition _item = new Acquisition();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="item", DataFormat=DataFormat.Default)]
        public Acquisition item
        {
            get { return  this._item; }
            set { this._item = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
