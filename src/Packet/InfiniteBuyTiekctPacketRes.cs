/*
 * Reply carrying fields 1 to 3, all required: an error code, a 64-bit lastAddTicketTime and a
 * ticket Pack.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="InfiniteBuyTiekctPacketRes")]
    public class InfiniteBuyTiekctPacketRes : IExtensible
    {
        private int _errorCode;
        private long _lastAddTicketTime;
        private Pack _ticket;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        /// <summary>
        /// Stored as sent, with no conversion between time units.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="lastAddTicketTime", DataFormat=DataFormat.TwosComplement)]
        public long lastAddTicketTime
        {
            get { return  this._lastAddTicketTime; }
            set { this._lastAddTicketTime = value; }
        }

        /// <summary>
        /// Nested message under tag 3. The setter assigns whatever reference it is given.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="ticket", DataFormat=DataFormat.Default)]
        public Pack ticket
        {
            get { return  this._ticket; }
            set { this._ticket = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
