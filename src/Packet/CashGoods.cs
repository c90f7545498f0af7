/*
 * Describes one sellable entry as a protobuf-net message with eleven required scalar members
 * (strings, a double and int varints) and two repeated ItemAmount lists. The scalars are get/set
 * properties over private fields, while getItems and bounusGet are getter-only over readonly lists
 * that serialization fills in place. Tags 1 to 13 follow declaration order and alone fix the
 * binary layout, so C# property names such as SellTitle can change without altering the bytes.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CashGoods")]
    public class CashGoods : IExtensible
    {
        private string _SellTitle;
        /// <summary>
        /// sellPrice is a double, which DataFormat.Default writes as a fixed 8-byte IEEE 754 value,
        /// so a price such as 0.99 crosses the wire with binary floating-point rounding rather than
        /// as an exact decimal.
        /// </summary>
        private double _sellPrice;
        /// <summary>
        /// getItems and bounusGet share the ItemAmount type but use separate tags, 3 and 4, so
        /// entries never mix between the two lists when decoded.
        /// </summary>
        private readonly System.Collections.Generic.List<ItemAmount> _getItems = new System.Collections.Generic.List<ItemAmount>();
        private readonly System.Collections.Generic.List<ItemAmount> _bounusGet = new System.Collections.Generic.List<ItemAmount>();
        /// <summary>
        /// anotherValue, tag, rareTop, rareBottom and type are all unchecked int varints, and
        /// nothing here ties rareTop to rareBottom or puts them in order.
        /// </summary>
        private int _anotherValue;
        private int _tag;
        private string _iconSprite;
        private string _sellText;
        private int _rareTop;
        private int _rareBottom;
        private int _type;
        /// <summary>
        /// productId (tag 12, a string) and goodId (tag 13, an int) are separate members, so each
        /// entry carries both a text identifier and a numeric one, and this class keeps no fixed
        /// relation between them.
        /// </summary>
        private string _productId;
        private int _goodId;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="SellTitle", DataFormat=DataFormat.Default)]
        public string SellTitle
        {
            get { return  this._SellTitle; }
            set { this._SellTitle = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="sellPrice", DataFormat=DataFormat.Default)]
        public double sellPrice
        {
            get { return  this._sellPrice; }
            set { this._sellPrice = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, Name="getItems", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<ItemAmount> getItems
        {
            get { return this._getItems; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, Name="bounusGet", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<ItemAmount> bounusGet
        {
            get { return this._bounusGet; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="anotherValue", DataFormat=DataFormat.TwosComplement)]
        public int anotherValue
        {
            get { return  this._anotherValue; }
            set { this._anotherValue = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(6, IsRequired=true, Name="tag", DataFormat=DataFormat.TwosComplement)]
        public int tag
        {
            get { return  this._tag; }
            set { this._tag = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(7, IsRequired=true, Name="iconSprite", DataFormat=DataFormat.Default)]
        public string iconSprite
        {
            get { return  this._iconSprite; }
            set { this._iconSprite = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(8, IsRequired=true, Name="sellText", DataFormat=DataFormat.Default)]
        public string sellText
        {
            get { return  this._sellText; }
            set { this._sellText = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(9, IsRequired=true, Name="rareTop", DataFormat=DataFormat.TwosComplement)]
        public int rareTop
        {
            get { return  this._rareTop; }
            set { this._rareTop = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(10, IsRequired=true, Name="rareBottom", DataFormat=DataFormat.TwosComplement)]
        public int rareBottom
        {
            get { return  this._rareBottom; }
            set { this._rareBottom = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(11, IsRequired=true, Name="type", DataFormat=DataFormat.TwosComplement)]
        public int type
        {
            get { return  this._type; }
            set { this._type = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(12, IsRequired=true, Name="productId", DataFormat=DataFormat.Default)]
        public string productId
        {
            get { return  this._productId; }
            set { this._productId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(13, IsRequired=true, Name="goodId", DataFormat=DataFormat.TwosComplement)]
        public int goodId
        {
            get { return  this._goodId; }
            set { this._goodId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
