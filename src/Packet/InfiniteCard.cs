/*
 * Message pairing an integer ratio with an ItemAmount item, both required, as fields 1 and 2.
 * InfiniteBattleResultPacketRes sends a list of these.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="InfiniteCard")]
    public class InfiniteCard : IExtensible
    {
        private int _ratio;
        private ItemAmount _item;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="ratio", DataFormat=DataFormat.TwosComplement)]
        public int ratio
        {
            get { return  this._ratio; }
            set { this._ratio = value; }
        }

        /// <summary>
        /// Nested, length-delimited message under tag 2.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="item", DataFormat=DataFormat.Default)]
        public ItemAmount item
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
