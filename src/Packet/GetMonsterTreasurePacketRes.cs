/*
 * Reply carrying one Acquisition message as field 1 and an integer error code as field 2. Both are
 * marked required.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="GetMonsterTreasurePacketRes")]
    public class GetMonsterTreasurePacketRes : IExtensible
    {
        private Acquisition _rewardItem;
        private int _errorCode;
        private IExtension extensionObject;

        /// <summary>
        /// Written as a nested, length-delimited message under tag 1, ahead of the error code.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="rewardItem", DataFormat=DataFormat.Default)]
        public Acquisition rewardItem
        {
            get { return  this._rewardItem; }
            set { this._rewardItem = value; }
        }

        /// <summary>
        /// Always written, even when 0. A negative value takes ten bytes because of TwosComplement.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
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
