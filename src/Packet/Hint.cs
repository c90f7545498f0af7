/*
 * Message pairing a systemId with two lists of 64-bit times, triggerTimes and expireTimes. The
 * lists have no setters, so protobuf-net fills them in place.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="Hint")]
    public class Hint : IExtensible
    {
        private int _systemId;
        /// <summary>
        /// Both lists are readonly and start empty, so they are never null. Nothing here keeps them
        /// the same length or pairs entries by index.
        /// </summary>
        private readonly System.Collections.Generic.List<long> _triggerTimes = new System.Collections.Generic.List<long>();
        private readonly System.Collections.Generic.List<long> _expireTimes = new System.Collections.Generic.List<long>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="systemId", DataFormat=DataFormat.TwosComplement)]
        public int systemId
        {
            get { return  this._systemId; }
            set { this._systemId = value; }
        }

        /// <summary>
        /// Not packed: each long is written with its own tag. For example, 3 times cost 3 tags plus
        /// 3 varints.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name="triggerTimes", DataFormat=DataFormat.TwosComplement)]
        public System.Collections.Generic.List<long> triggerTimes
        {
            get { return this._triggerTimes; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, Name="expireTimes", DataFormat=DataFormat.TwosComplement)]
        public System.Collections.Generic.List<long> expireTimes
        {
            get { return this._expireTimes; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
