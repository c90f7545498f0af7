/*
 * Holds one league event entry as a protobuf-net message. It pairs a required long time with a
 * required content string.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueEventLog")]
    public class LeagueEventLog : IExtensible
    {
        private long _time;
        private string _content;
        private IExtension extensionObject;

        /// <summary>
        /// time is a varint-encoded long. The code here sets no unit or epoch for it, and a
        /// negative value takes ten bytes.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="time", DataFormat=DataFormat.TwosComplement)]
        public long time
        {
            get { return  this._time; }
            set { this._time = value; }
        }

        /// <summary>
        /// The content is written as length-prefixed UTF-8 under tag 2 and is not checked.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="content", DataFormat=DataFormat.Default)]
        public string content
        {
            get { return  this._content; }
            set { this._content = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
