/*
 * Protobuf-net equipment record that also answers client-side questions. It looks up its own item
 * data by equipId, then checks the player's level, money and bag stock to decide whether forging
 * or evolving is possible. Every check reads the services behind TeldatiaModuleManager.dataModule
 * on each call, so the answers follow the current player state. Only members with ProtoMember
 * attributes travel over protobuf.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="Equipment")]
    public class Equipment : IExtensible
    {
        private int _sid;
        private long _equipId;
        private int _isIdentify;
        private int _starRank;
        /// <summary>
        /// Readonly and never null; deserialization adds holes into this list.
        /// </summary>
        private readonly System.Collections.Generic.List<EquipmentHole> _holes = new System.Collections.Generic.List<EquipmentHole>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="sid", DataFormat=DataFormat.TwosComplement)]
        public int sid
        {
            get { return  this._sid; }
            set { this._sid = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="equipId", DataFormat=DataFormat.TwosComplement)]
        public long equipId
        {
            get { return  this._equipId; }
            set { this._equipId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="isIdentify", DataFormat=DataFormat.TwosComplement)]
        public int isIdentify
        {
            get { return  this._isIdentify; }
            set { this._isIdentify = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="starRank", DataFormat=DataFormat.TwosComplement)]
        public int starRank
        {
            get { return  this._starRank; }
            set { this._starRank = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, Name="holes", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<EquipmentHole> holes
        {
            get { return this._holes; }
        }

        /// <summary>
        /// Set on an equipment just made, on the client only.
        /// </summary>
        public bool IsNew { get; set; }

        /// <summary>
        /// Recomputed by a service lookup on every access. JsonIgnore keeps Json.NET from
        /// serializing it, and it has no ProtoMember attribute.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public ItemData detail
        {
            get { return TeldatiaModuleManager.dataModule.equipService.GetEquipData(this.equipId); }
        }

        public bool IsIdentify()
        {
            // Any non-zero value counts as identified; for example, 2 gives true.
            return this.isIdentify != 0;
        }

        public bool IsCanForge()
        {
            // Fetched once, so every check below uses the same item data.
            ItemData equipData = this.detail;
            if (equipData == null || equipData.forgingEquip == null)
            {
                return false;
            }
            if (equipData.forgingLevel > TeldatiaModuleManager.dataModule.playerService.Level)
            {
                return false;
            }
            // With no forging data, only the level check above applies and the method returns
            // true.
            ForgingData forging = equipData.forgingId;
            if (forging != null)
            {
                // Each material slot must be covered, and a null slot passes. Example: needing 5
                // of an item while the bag holds 4 fails.
                if (!HasItem(forging.forgingMaterials1, forging.forgingAmount1)
                    || !HasItem(forging.forgingMaterials2, forging.forgingAmount2)
                    || !HasItem(forging.forgingMaterials3, forging.forgingAmount3))
                {
                    return false;
                }
                if (TeldatiaModuleManager.dataModule.playerService.Money < forging.forgingCost)
                {
                    return false;
                }
            }
            return true;
        }

        public bool IsCanEvolve()
        {
            ItemData equipData = this.detail;
            // An entry already at rankMax, such as starRank 5 with rankMax 5, cannot evolve
            // further.
            if (equipData == null || equipData.evolveEquip == null || equipData.evolveId == null || this.starRank >= equipData.rankMax)
            {
                return false;
            }
            IEquipService equipService = TeldatiaModuleManager.dataModule.equipService;
            // Both the material cost and the money cost are looked up by the current starRank.
            if (!HasItem(equipData.evolveId, equipService.GetEquipEvolveMaterialCost(this.starRank)))
            {
                return false;
            }
            return TeldatiaModuleManager.dataModule.playerService.Money >= equipService.GetEquipEvolveMoneyCost(this.starRank);
        }

        private static bool HasItem(ItemData item, int amount)
        {
            if (item == null)
            {
                // A null item means that slot needs no material, so it counts as satisfied.
                return true;
            }
            // A missing bag entry means the item is not owned.
            Pack pack = TeldatiaModuleManager.dataModule.bagService.FindByItemId(item.id);
            return pack != null && pack.amount >= amount;
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
