namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="MailListPacketRes")]
    public class MailListPacketRes : IExtensible
    {
        private readonly System.Collections.Generic.List<Mail> _mails = new System.Collections.Generic.List<Mail>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, Name="mails", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<Mail> mails
        {
            get { return  this._mails; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
