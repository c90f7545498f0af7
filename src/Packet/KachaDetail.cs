/*
 * A protobuf-net message describing one kacha machine: open and close times, cost settings,
 * free-draw timing and four comma-separated id lists. The id lists stay raw strings on the wire;
 * the four public list getters turn them into data objects by calling ParseIds and then resolving
 * each id through the partner or bag service. Nothing is cached, so every call reparses the string
 * and repeats the lookups. NextFreeTime turns nextFreeDrawTime into a DateTime through the time
 * module.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="KachaDetail")]
    public class KachaDetail : IExtensible
    {
        /// <summary>
        /// openTime, closeTime and nextFreeDrawTime are 64-bit varints; only nextFreeDrawTime is
        /// converted in this class, through NextFreeTime.
        /// </summary>
        private long _openTime;
        private long _closeTime;
        private int _kachaType;
        private long _id;
        private string _kachaName;
        private long _costItemId;
        /// <summary>
        /// singleCost and tenCost are separate required values; tenCost is not derived from
        /// singleCost here.
        /// </summary>
        private int _singleCost;
        private int _tenCost;
        /// <summary>
        /// These four strings hold comma-separated ids that ParseIds reads; a non-numeric entry
        /// makes the matching list getter throw.
        /// </summary>
        private string _showPartners;
        private string _equipToShow;
        private string _allPartners;
        private string _allEquips;
        private long _nextFreeDrawTime;
        private int _freeDrawInterval;
        private int _tenTurnNum;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="openTime", DataFormat=DataFormat.TwosComplement)]
        public long openTime
        {
            get { return  this._openTime; }
            set { this._openTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="closeTime", DataFormat=DataFormat.TwosComplement)]
        public long closeTime
        {
            get { return  this._closeTime; }
            set { this._closeTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="kachaType", DataFormat=DataFormat.TwosComplement)]
        public int kachaType
        {
            get { return  this._kachaType; }
            set { this._kachaType = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
        public long id
        {
            get { return  this._id; }
            set { this._id = value; }
        }

        /// <summary>
        /// Strings use DataFormat.Default, which writes them as length-prefixed UTF-8.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="kachaName", DataFormat=DataFormat.Default)]
        public string kachaName
        {
            get { return  this._kachaName; }
            set { this._kachaName = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(6, IsRequired=true, Name="costItemId", DataFormat=DataFormat.TwosComplement)]
        public long costItemId
        {
            get { return  this._costItemId; }
            set { this._costItemId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(7, IsRequired=true, Name="singleCost", DataFormat=DataFormat.TwosComplement)]
        public int singleCost
        {
            get { return  this._singleCost; }
            set { this._singleCost = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(8, IsRequired=true, Name="tenCost", DataFormat=DataFormat.TwosComplement)]
        public int tenCost
        {
            get { return  this._tenCost; }
            set { this._tenCost = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(9, IsRequired=true, Name="showPartners", DataFormat=DataFormat.Default)]
        public string showPartners
        {
            get { return  this._showPartners; }
            set { this._showPartners = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(10, IsRequired=true, Name="equipToShow", DataFormat=DataFormat.Default)]
        public string equipToShow
        {
            get { return  this._equipToShow; }
            set { this._equipToShow = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(11, IsRequired=true, Name="allPartners", DataFormat=DataFormat.Default)]
        public string allPartners
        {
            get { return  this._allPartners; }
            set { this._allPartners = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(12, IsRequired=true, Name="allEquips", DataFormat=DataFormat.Default)]
        public string allEquips
        {
            get { return  this._allEquips; }
            set { this._allEquips = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(13, IsRequired=true, Name="nextFreeDrawTime", DataFormat=DataFormat.TwosComplement)]
        public long nextFreeDrawTime
        {
            get { return  this._nextFreeDrawTime; }
            set { this._nextFreeDrawTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(14, IsRequired=true, Name="freeDrawInterval", DataFormat=DataFormat.TwosComplement)]
        public int freeDrawInterval
        {
            get { return  this._freeDrawInterval; }
            set { this._freeDrawInterval = value; }
        }

        /// <summary>
        /// Draws a ten draw gives; more than ten holds a bonus draw.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(15, IsRequired=false, Name="tenTurnNum", DataFormat=DataFormat.TwosComplement)]
        public int tenTurnNum
        {
            // Because tag 15 is optional, a message without it leaves this at 0.
            get { return  this._tenTurnNum; }
            set { this._tenTurnNum = value; }
        }

        /// <summary>
        /// The partners of a comma-separated id list, in its order; ids the partner sheet lacks
        /// are left out.
        /// </summary>
        static System.Collections.Generic.List<PartnerData> PartnerDatas(string ids)
        {
            // ConvertAll resolves every parsed id and duplicates are kept, so ids "4,4" give the
            // same partner twice.
            return ParseIds(ids).ConvertAll(x => TeldatiaModuleManager.dataModule.partnerService.GetPartnerDataByID(x)).FindAll(x => x != null);
        }

        /// <summary>
        /// Item counterpart of PartnerDatas: ids go through the bag service and null results are
        /// dropped, so "10,99" where item 99 resolves to null returns a one-element list.
        /// </summary>
        static System.Collections.Generic.List<ItemData> ItemDatas(string ids)
        {
            return ParseIds(ids).ConvertAll(x => TeldatiaModuleManager.dataModule.bagService.GetItemDataById(x)).FindAll(x => x != null);
        }

        static System.Collections.Generic.List<long> ParseIds(string ids)
        {
            // A new list per call, so each caller gets its own result.
            System.Collections.Generic.List<long> list = new System.Collections.Generic.List<long>();
            // Null becomes an empty string and empty pieces are dropped, so null, "" and "," all
            // give an empty list, and "3,,7" gives [3, 7].
            foreach (string id in (ids ?? string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // long.Parse throws FormatException on a non-numeric piece such as "a" and
                // OverflowException beyond long range; surrounding spaces are accepted, so "1, 2"
                // parses.
                list.Add(long.Parse(id));
            }
            return list;
        }

        /// <summary>
        /// Each call reparses showPartners and repeats every service lookup, so repeated calls
        /// repeat the work.
        /// </summary>
        public System.Collections.Generic.List<PartnerData> ShowPartnerDatas()
        {
            return PartnerDatas(this.showPartners);
        }

        public System.Collections.Generic.List<ItemData> ShowEquipmentItemDatas()
        {
            return ItemDatas(this.equipToShow);
        }

        /// <summary>
        /// Same resolution as ShowPartnerDatas, but over the allPartners string.
        /// </summary>
        public System.Collections.Generic.List<PartnerData> AllPartnerDatas()
        {
            return PartnerDatas(this.allPartners);
        }

        public System.Collections.Generic.List<ItemData> AllEquipmentItemDatas()
        {
            return ItemDatas(this.allEquips);
        }

        /// <summary>
        /// JsonIgnore keeps Json.NET from writing this computed value, and it is not a proto member
        /// either.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public DateTime NextFreeTime
        {
            get
            {
                // A negative time means the machine has no free draw.
                if (this.nextFreeDrawTime < 0)
                {
                    // DateTime cannot be null, so DateTime.MinValue marks the no-free-draw case;
                    // for example, -1 yields MinValue.
                    return DateTime.MinValue;
                }
                // Zero is not caught by the negative check and goes to ConvertToLocalTime like any
                // other value.
                return TeldatiaModuleManager.timeModule.ConvertToLocalTime(this.nextFreeDrawTime);
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
