// Stand-in for the maker's authentication client library (TorlaNex.Authentication.Client.Models):
// the wire models and enums of the account server that the game sends and receives.
using System;

namespace TorlaNex.Authentication.Client.Models
{
    public enum SocialNetworkProviders
    {
        None,
        Facebook
    }

    public enum AccountServerResponseCode
    {
        Success,
        ServerError,
        InvalidApplicationID,
        InvalidSession,
        AccountLocked,
        SuccessFacebookLinked
    }

    public class AuthenticateUserRequestModel
    {
        public Guid ApplicationGuid { get; set; }
        public Guid DeviceGuid { get; set; }
        public Guid AccountGuid { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string SocialAccountID { get; set; }
        public string SocialNetworkToken { get; set; }
        public SocialNetworkProviders SocialProvider { get; set; }
    }

    public class RegisterUserRequestModel
    {
        public Guid AccountGuid { get; set; }
        public Guid ApplicationGuid { get; set; }
        public Guid DeviceGuid { get; set; }
        public Guid SessionGuid { get; set; }
        public string DisplayName { get; set; }
        public int DisplayNameLanguageId { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string SocialAccountID { get; set; }
        public string SocialToken { get; set; }
        public SocialNetworkProviders SocialProvider { get; set; }
    }

    public class DeviceRegistrationRequestModel
    {
        public Guid ApplicationGuid { get; set; }
        public Guid DeviceGuid { get; set; }
        public int DeviceTypeID { get; set; }
        public string DeviceInfo { get; set; }
    }

    public class ValidateSessionRequestModel
    {
        public Guid SessionGuid { get; set; }
    }

    public class BindSocialTokenRequest
    {
        public Guid AccountGuid { get; set; }
        public SocialNetworkProviders Provider { get; set; }
        public string SocialAccountID { get; set; }
        public string SocialToken { get; set; }
        public string DisplayName { get; set; }
        public int DisplayNameLanguageId { get; set; }
    }

    /// <summary>A session granted by the account server.</summary>
    public class AuthSessionResponseModel
    {
        public Guid SessionGuid { get; set; }
        public Guid AccountGuid { get; set; }
        public Guid DeviceGuid { get; set; }
    }

    /// <summary>A refusal by the account server.</summary>
    public class AuthErrorResponseModel
    {
        public AccountServerResponseCode ErrorCode { get; set; }
        public string ResponseMessage { get; set; }
    }
}
