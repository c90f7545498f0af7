/*
 * Carries an error code and a repeated list of LeagueMemberInfo records at tags 1 and 2, the same
 * shape as the other list replies in this namespace.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueGetMemberListPacketRes")]
    public class LeagueGetMemberListPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// Readonly field behind a getter-only property; callers fill it with Add, and protobuf-net
        /// writes one tag-2 entry per element in list order.
        /// </summary>
        private readonly System.Collections.Generic.List<LeagueMemberInfo> _members = new System.Collections.Generic.List<LeagueMemberInfo>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, Name="members", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<LeagueMemberInfo> members
        {
            get { return  this._members; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
