/*
 * Message holding three required integers as fields 1 to 3: id, detail and linkCount. Each is
 * written even when 0.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="InfiniteBingo")]
    public class InfiniteBingo : IExtensible
    {
        private int _id;
        private int _detail;
        private int _linkCount;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
        public int id
        {
            get { return  this._id; }
            set { this._id = value; }
        }

        /// <summary>
        /// Despite its name, detail is a plain int sent as is, not a nested message or a lookup.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="detail", DataFormat=DataFormat.TwosComplement)]
        public int detail
        {
            get { return  this._detail; }
            set { this._detail = value; }
        }

        /// <summary>
        /// No bound is checked here. Any 32-bit value, negative included, is stored and sent.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="linkCount", DataFormat=DataFormat.TwosComplement)]
        public int linkCount
        {
            get { return  this._linkCount; }
            set { this._linkCount = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
