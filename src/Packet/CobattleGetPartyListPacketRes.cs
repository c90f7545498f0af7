/*
 * Returns four repeated fields: int64 party tokens and task ids under tags 1 and 2, and leader
 * names and messages as strings under tags 3 and 4. Each list is created with the object and
 * exposed without a setter, so protobuf-net appends into it on read and it is never null. The
 * lists travel separately on the wire and nothing here keeps their lengths equal; any pairing by
 * index rests on the code that fills them.
 */
namespace Packet
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CobattleGetPartyListPacketRes")]
    public class CobattleGetPartyListPacketRes : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<long> _partyTokens = new List<long>();
        private readonly List<long> _taskIds = new List<long>();
        private readonly List<string> _leaderNames = new List<string>();
        private readonly List<string> _messages = new List<string>();

        [ProtoBuf.ProtoMemberAttribute(1, Name="partyTokens", DataFormat=DataFormat.TwosComplement)]
        public List<long> partyTokens
        {
            get { return  this._partyTokens; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, Name="taskIds", DataFormat=DataFormat.TwosComplement)]
        public List<long> taskIds
        {
            get { return  this._taskIds; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, Name="leaderNames", DataFormat=DataFormat.Default)]
        public List<string> leaderNames
        {
            get { return  this._leaderNames; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, Name="messages", DataFormat=DataFormat.Default)]
        public List<string> messages
        {
            get { return  this._messages; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
