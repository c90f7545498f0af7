/*
 * A protobuf-net request naming a draw kind and a kacha machine; the machine id is a long, the
 * same width as KachaDetail.id.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="KachaPacket")]
    public class KachaPacket : IExtensible
    {
        private int _type;
        private long _id;
        private IExtension extensionObject;

        /// <summary>
        /// The kind of draw, one of KachaService's KACHA_TYPE_ values.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="type", DataFormat=DataFormat.TwosComplement)]
        public int type
        {
            get { return  this._type; }
            set { this._type = value; }
        }

        /// <summary>
        /// The kacha machine drawn from.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
        public long id
        {
            get { return  this._id; }
            set { this._id = value; }
        }

        /// <summary>
        /// Fields this class lacks survive decode and re-encode through this extension holder,
        /// which is created only when asked for.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
