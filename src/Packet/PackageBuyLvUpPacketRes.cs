/*
 * Reply with four required fields: an error code, getItems as an Acquisition, a vip level and a
 * nowPurchaseMoney value. Each is written even when 0 or empty.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="PackageBuyLvUpPacketRes")]
    public class PackageBuyLvUpPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// Not initialised, so getItems is null on a new instance until it is set or read from
        /// field 2.
        /// </summary>
        private Acquisition _getItems;
        private int _vipLevel;
        /// <summary>
        /// A plain int, so the value is limited to the 32-bit signed range.
        /// </summary>
        private int _nowPurchaseMoney;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="getItems", DataFormat=DataFormat.Default)]
        public Acquisition getItems
        {
            get { return  this._getItems; }
            set { this._getItems = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="vipLevel", DataFormat=DataFormat.TwosComplement)]
        public int vipLevel
        {
            get { return  this._vipLevel; }
            set { this._vipLevel = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="nowPurchaseMoney", DataFormat=DataFormat.TwosComplement)]
        public int nowPurchaseMoney
        {
            get { return  this._nowPurchaseMoney; }
            set { this._nowPurchaseMoney = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
