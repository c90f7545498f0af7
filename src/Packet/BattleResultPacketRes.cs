/*
 * Groups ten fields under tags 1 to 10: the ints exp, partnerExp and errorCode; the longs
 * businessStoreId and businessCheck; a nested Package items; a Pack money; two Acquisition
 * messages, threeStarTreasure and bouns; and a repeated Pack list, partnerCrystals. Every field
 * except the list is required, so each scalar is written even when it is 0. errorCode comes last
 * at tag 10, while the other responses here put it at tag 1.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="BattleResultPacketRes")]
    public class BattleResultPacketRes : IExtensible
    {
        private int _exp;
        /// <summary>
        /// The Package, Pack and Acquisition fields all start null, and nothing in this class
        /// creates them, so a response built in code carries null for each until it is assigned.
        /// </summary>
        private Package _items;
        private Pack _money;
        private int _partnerExp;
        private Acquisition _threeStarTreasure;
        private long _businessStoreId;
        private long _businessCheck;
        /// <summary>
        /// The binary format identifies this field only by tag 8, so renaming the property or its
        /// Name leaves the bytes unchanged, while changing the tag number would not.
        /// </summary>
        private Acquisition _bouns;
        /// <summary>
        /// The one repeated field here; it is readonly, never null and filled through the getter.
        /// </summary>
        private readonly System.Collections.Generic.List<Pack> _partnerCrystals = new System.Collections.Generic.List<Pack>();
        private int _errorCode;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="exp", DataFormat=DataFormat.TwosComplement)]
        public int exp
        {
            get { return  this._exp; }
            set { this._exp = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="items", DataFormat=DataFormat.Default)]
        public Package items
        {
            get { return  this._items; }
            set { this._items = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="money", DataFormat=DataFormat.Default)]
        public Pack money
        {
            get { return  this._money; }
            set { this._money = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="partnerExp", DataFormat=DataFormat.TwosComplement)]
        public int partnerExp
        {
            get { return  this._partnerExp; }
            set { this._partnerExp = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="threeStarTreasure", DataFormat=DataFormat.Default)]
        public Acquisition threeStarTreasure
        {
            get { return  this._threeStarTreasure; }
            set { this._threeStarTreasure = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(6, IsRequired=true, Name="businessStoreId", DataFormat=DataFormat.TwosComplement)]
        public long businessStoreId
        {
            get { return  this._businessStoreId; }
            set { this._businessStoreId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(7, IsRequired=true, Name="businessCheck", DataFormat=DataFormat.TwosComplement)]
        public long businessCheck
        {
            get { return  this._businessCheck; }
            set { this._businessCheck = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(8, IsRequired=true, Name="bouns", DataFormat=DataFormat.Default)]
        public Acquisition bouns
        {
            get { return  this._bouns; }
            set { this._bouns = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(9, Name="partnerCrystals", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<Pack> partnerCrystals
        {
            get { return this._partnerCrystals; }
        }

        /// <summary>
        /// Placed at tag 10. Moving the property within the class does not change the bytes, but
        /// changing this tag would stop existing readers from finding the value.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(10, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
