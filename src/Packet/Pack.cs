/*
 * One item stack with an id, a 64-bit itemId and an amount, all required protobuf fields. Beyond
 * the wire data, it looks up item details through the bag service on demand. Those details decide
 * whether the stack may be doubled, and the stack can also clone itself.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="Pack")]
    public class Pack : IExtensible
    {
        private int _id;
        private long _itemId;
        private int _amount;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
        public int id
        {
            get { return  this._id; }
            set { this._id = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="itemId", DataFormat=DataFormat.TwosComplement)]
        public long itemId
        {
            get { return  this._itemId; }
            set { this._itemId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="amount", DataFormat=DataFormat.TwosComplement)]
        public int amount
        {
            get { return  this._amount; }
            set { this._amount = value; }
        }

        [Newtonsoft.Json.JsonIgnore]
        public ItemData detail
        {
            // Looked up on every read and never cached. It has no ProtoMember, so protobuf-net
            // ignores it, and JsonIgnore keeps Newtonsoft from serializing it.
            get { return TeldatiaModuleManager.dataModule.bagService.GetItemDataById(this.itemId); }
        }

        /// <summary>
        /// Items that stack can be doubled; equipment and treasures cannot.
        /// </summary>
        public bool CanDoubleCheck()
        {
            ItemData data = this.detail;
            // Returns false when the lookup finds no data, so an unknown itemId is never doubled.
            return data != null && !data.IsEquipment() && !data.IsTreasure() && !data.IsHolyTreasure();
        }

        public Pack CopyNewPack()
        {
            // Copies only the three wire fields. Any extension data stays with the original.
            return new Pack() { id = this.id, itemId = this.itemId, amount = this.amount };
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
