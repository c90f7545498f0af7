namespace Packet
{
    using System;
    using ProtoBuf;

    /// <summary>
    /// A message the server sends on its own; its content is not read here.
    /// </summary>
    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ServerMessagePacket")]
    public class ServerMessagePacket : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
