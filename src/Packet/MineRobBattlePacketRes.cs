/*
 * Response holding an int error code, two PartnerHP lists and an optional Acquisition reward.
 * partnerHpList and guarderHpList share one element type and are distinguished only by field
 * numbers 2 and 3. Swapping those numbers would swap the two sides on decode without any error.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="MineRobBattlePacketRes")]
    public class MineRobBattlePacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// Both lists are readonly and never null. Decoding appends entries in wire order, and an
        /// empty list writes nothing.
        /// </summary>
        private readonly System.Collections.Generic.List<PartnerHP> _partnerHpList = new System.Collections.Generic.List<PartnerHP>();
        private readonly System.Collections.Generic.List<PartnerHP> _guarderHpList = new System.Collections.Generic.List<PartnerHP>();
        /// <summary>
        /// Starts as an empty Acquisition, so callers get an object even when no reward was sent.
        /// Only a null value is left out on write.
        /// </summary>
        private Acquisition _reward = new Acquisition();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, Name="partnerHpList", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<PartnerHP> partnerHpList
        {
            get { return  this._partnerHpList; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, Name="guarderHpList", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<PartnerHP> guarderHpList
        {
            get { return  this._guarderHpList; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=false, Name="reward", DataFormat=DataFormat.Default)]
        public Acquisition reward
        {
            get { return  this._reward; }
            set { this._reward = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
