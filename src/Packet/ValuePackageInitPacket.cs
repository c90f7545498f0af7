/*
 * Start-up state of the value packages: how many times material was bought, and the packages held.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ValuePackageInitPacket")]
    public class ValuePackageInitPacket : IExtensible
    {
        private int _materialBuyTimes;
        /// <summary>
        /// Get-only and never null; decoding adds each ValuePackage to this same list. With no
        /// packages the member is left off the wire, and the list stays empty.
        /// </summary>
        private readonly System.Collections.Generic.List<ValuePackage> _packages = new System.Collections.Generic.List<ValuePackage>();
        private IExtension extensionObject;

        /// <summary>
        /// Required, so it is written even when the buy count is zero.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="materialBuyTimes", DataFormat=DataFormat.TwosComplement)]
        public int materialBuyTimes
        {
            get { return  this._materialBuyTimes; }
            set { this._materialBuyTimes = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, Name="packages", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<ValuePackage> packages
        {
            get { return  this._packages; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
