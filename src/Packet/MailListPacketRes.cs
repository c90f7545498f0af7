/*
 * Response carrying a list of Mail messages at field 1 and a required long serverTime at field 2.
 * Each Mail in turn carries its own attachment list, so decoding fills lists at two levels.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="MailListPacketRes")]
    public class MailListPacketRes : IExtensible
    {
        /// <summary>
        /// Never null. Deserialization appends each decoded Mail here, so a response with no mails
        /// leaves an empty list.
        /// </summary>
        private readonly System.Collections.Generic.List<Mail> _mails = new System.Collections.Generic.List<Mail>();
        private long _serverTime;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, Name="mails", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<Mail> mails
        {
            get { return  this._mails; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="serverTime", DataFormat=DataFormat.TwosComplement)]
        public long serverTime
        {
            get { return  this._serverTime; }
            set { this._serverTime = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
