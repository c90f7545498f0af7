/*
 * Sends a required int id at tag 1 and a required long storeId at tag 2. The two have different
 * widths, so id cannot carry a value above int.MaxValue while storeId can hold any 64-bit value.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="BuyGoodsPacket")]
    public class BuyGoodsPacket : IExtensible
    {
        private int _id;
        /// <summary>
        /// A long, the same type as businessStoreId in BattleResultPacketRes, so that value can be
        /// passed here unchanged.
        /// </summary>
        private long _storeId;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
        public int id
        {
            get { return  this._id; }
            set { this._id = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="storeId", DataFormat=DataFormat.TwosComplement)]
        public long storeId
        {
            get { return  this._storeId; }
            set { this._storeId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
