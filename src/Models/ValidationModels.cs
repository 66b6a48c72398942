using System;

namespace TorlaNex.MightAndMayhem.Client.Models
{
    /// <summary>
    /// The client's first request: which application and device type is asking.
    /// </summary>
    public class ValidateGameRequestModel
    {
        public Guid ApplicationGuid;
        public int DeviceTypeID;
    }

    /// <summary>
    /// The server's answer to game validation: the current game and metadata versions, the hash of
    /// the current metadata, and whether the system is offline for maintenance.
    /// </summary>
    public class ValidateGameResponseModel
    {
        public int GameVersion;
        public int MetadataVersion;
        public byte[] MetadataHash;
        public bool SystemOffline;
    }
}
