/*
 * Represents one mail as a protobuf-net message. It holds an id, a sender given both as an int and
 * as text, a title, content, a long time, an int state and a list of MailAttachment entries.
 * MailListPacketRes carries a list of these. The seven scalar fields are required and always
 * written. Only attachments is optional, and an empty list writes nothing.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="Mail")]
    public class Mail : IExtensible
    {
        private int _id;
        private int _from;
        private string _fromText;
        private string _title;
        private string _content;
        private long _time;
        private int _state;
        /// <summary>
        /// Readonly and created up front, so the list is never null. protobuf-net fills it by
        /// adding to the existing list rather than replacing it, which is why attachments has no
        /// setter.
        /// </summary>
        private readonly System.Collections.Generic.List<MailAttachment> _attachments = new System.Collections.Generic.List<MailAttachment>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
        public int id
        {
            get { return  this._id; }
            set { this._id = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="from", DataFormat=DataFormat.TwosComplement)]
        public int from
        {
            get { return  this._from; }
            set { this._from = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="fromText", DataFormat=DataFormat.Default)]
        public string fromText
        {
            get { return  this._fromText; }
            set { this._fromText = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="title", DataFormat=DataFormat.Default)]
        public string title
        {
            get { return  this._title; }
            set { this._title = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="content", DataFormat=DataFormat.Default)]
        public string content
        {
            get { return  this._content; }
            set { this._content = value; }
        }

        /// <summary>
        /// time is a long written as a varint, so its encoded size grows with its value: 100 takes
        /// one byte and 300 takes two.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(6, IsRequired=true, Name="time", DataFormat=DataFormat.TwosComplement)]
        public long time
        {
            get { return  this._time; }
            set { this._time = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(7, IsRequired=true, Name="state", DataFormat=DataFormat.TwosComplement)]
        public int state
        {
            get { return  this._state; }
            set { this._state = value; }
        }

        /// <summary>
        /// There is no IsRequired here. Each MailAttachment is written as its own length-prefixed
        /// entry under tag 8, and an empty list adds nothing to the output.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(8, Name="attachments", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<MailAttachment> attachments
        {
            get { return  this._attachments; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
