/*
 * Carries one action as a protobuf message: a required actionId, a repeated list of string
 * arguments and a required 64-bit time. The argument list is created once and has no setter, so
 * readers fill it through Add and it is never null.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueBattleFightActionPacketBc")]
    public class LeagueBattleFightActionPacketBc : IExtensible
    {
        private int _actionId;
        private readonly System.Collections.Generic.List<string> _argument = new System.Collections.Generic.List<string>();
        private long _time;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="actionId", DataFormat=DataFormat.TwosComplement)]
        public int actionId
        {
            get { return  this._actionId; }
            set { this._actionId = value; }
        }

        /// <summary>
        /// Each string is its own tag-2 entry, written in order, so the order on the wire is the
        /// order readers see; ["a", "bc"] encodes as 12 01 61 12 02 62 63.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name="argument", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<string> argument
        {
            get { return  this._argument; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="time", DataFormat=DataFormat.TwosComplement)]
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
