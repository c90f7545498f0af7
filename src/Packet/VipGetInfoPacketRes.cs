/*
 * Server's answer with the VIP state: a list of ints named vipPackCanBuy.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="VipGetInfoPacketRes")]
    public class VipGetInfoPacketRes : IExtensible
    {
        /// <summary>
        /// Get-only and never null. Decoded ints are added to this same list, and an empty list is
        /// not written at all.
        /// </summary>
        private readonly System.Collections.Generic.List<int> _vipPackCanBuy = new System.Collections.Generic.List<int>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, Name="vipPackCanBuy", DataFormat=DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> vipPackCanBuy
        {
            get { return  this._vipPackCanBuy; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
