/*
 * Asks for the exchange list of an activity, narrowed by a type value; both fields are required
 * varints.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ChartsGetExchangeListPacket")]
    public class ChartsGetExchangeListPacket : IExtensible
    {
        /// <summary>
        /// The tag order is not the one ChartsExchangeRewardPacket uses: here type is tag 1 and
        /// activityId is tag 2, so the bytes of one message do not fit the other.
        /// </summary>
        private int _type;
        private int _activityId;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="type", DataFormat=DataFormat.TwosComplement)]
        public int type
        {
            get { return  this._type; }
            set { this._type = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="activityId", DataFormat=DataFormat.TwosComplement)]
        public int activityId
        {
            get { return  this._activityId; }
            set { this._activityId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
