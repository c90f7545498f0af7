/*
 * Sends one required int, isFree, at tag 1.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ArenaRefreshMatchListPacket")]
    public class ArenaRefreshMatchListPacket : IExtensible
    {
        /// <summary>
        /// Declared as int rather than bool, so any value, not only 0 and 1, passes through
        /// serialization unchanged, and the receiver decides what it means.
        /// </summary>
        private int _isFree;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="isFree", DataFormat=DataFormat.TwosComplement)]
        public int isFree
        {
            get { return  this._isFree; }
            set { this._isFree = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
