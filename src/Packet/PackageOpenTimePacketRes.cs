/*
 * Reply with a required error code and a required 64-bit finishTime.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="PackageOpenTimePacketRes")]
    public class PackageOpenTimePacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// A long, so the value is not truncated to 32 bits. Its unit is not defined by this class
        /// and is set by whoever fills it.
        /// </summary>
        private long _finishTime;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="finishTime", DataFormat=DataFormat.TwosComplement)]
        public long finishTime
        {
            get { return  this._finishTime; }
            set { this._finishTime = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
