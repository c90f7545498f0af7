/*
 * Response message that pairs a required errorCode with an optional repeated list of Pack entries
 * under tag 2.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueEatFeastPacketRes")]
    public class LeagueEatFeastPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// The list is readonly and created with the object, so point is never null and is filled
        /// in place.
        /// </summary>
        private readonly System.Collections.Generic.List<Pack> _point = new System.Collections.Generic.List<Pack>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        /// <summary>
        /// Each Pack is written as its own length-prefixed tag 2 entry, and an empty list writes
        /// nothing. Merging into an existing instance adds items to this same list.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name="point", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<Pack> point
        {
            get { return  this._point; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
