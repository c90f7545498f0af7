/*
 * Protobuf-net request carrying two required ints, day and type, as fields 1 and 2.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="DailyRewardPacket")]
    public class DailyRewardPacket : IExtensible
    {
        private int _day;
        private int _type;
        private IExtension extensionObject;

        /// <summary>
        /// Both fields are required, so a day or type of zero is still written. A negative value
        /// takes ten bytes as a TwosComplement varint.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="day", DataFormat=DataFormat.TwosComplement)]
        public int day
        {
            get { return  this._day; }
            set { this._day = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="type", DataFormat=DataFormat.TwosComplement)]
        public int type
        {
            get { return  this._type; }
            set { this._type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
