/*
 * Protobuf-net message holding four required scalars at tags 1 to 4: a 64-bit id, a 32-bit index
 * and type, and a 64-bit time. It appears as the gridData field of other messages, where it is
 * nested as a length-prefixed sub-message.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="AngelEyeGrid")]
    public class AngelEyeGrid : IExtensible
    {
        private long _id;
        private int _index;
        private int _type;
        private long _time;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
        public long id
        {
            get { return  this._id; }
            set { this._id = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="index", DataFormat=DataFormat.TwosComplement)]
        public int index
        {
            get { return  this._index; }
            set { this._index = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="type", DataFormat=DataFormat.TwosComplement)]
        public int type
        {
            get { return  this._type; }
            set { this._type = value; }
        }

        /// <summary>
        /// Carried as a raw 64-bit varint with no unit applied by this class, so any conversion to
        /// a clock value happens in the code that reads it.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="time", DataFormat=DataFormat.TwosComplement)]
        public long time
        {
            get { return  this._time; }
            set { this._time = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
