/*
 * A protobuf-net message with two required ints, firstTopupStatus under tag 1 and freeHint under
 * tag 2.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="KachaInitPacket")]
    public class KachaInitPacket : IExtensible
    {
        private int _firstTopupStatus;
        private int _freeHint;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="firstTopupStatus", DataFormat=DataFormat.TwosComplement)]
        public int firstTopupStatus
        {
            get { return  this._firstTopupStatus; }
            set { this._firstTopupStatus = value; }
        }

        /// <summary>
        /// Neither value is range-checked here; being required, both are written even when 0, so a
        /// receiver always sees both tags.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="freeHint", DataFormat=DataFormat.TwosComplement)]
        public int freeHint
        {
            get { return  this._freeHint; }
            set { this._freeHint = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
