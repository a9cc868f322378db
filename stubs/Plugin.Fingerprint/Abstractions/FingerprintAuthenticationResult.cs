// Stand-in for Plugin.Fingerprint's FingerprintAuthenticationResult: whether the user was authenticated.
namespace Plugin.Fingerprint.Abstractions;

public class FingerprintAuthenticationResult
{
    public bool Authenticated { get; set; }

    public string ErrorMessage { get; set; }
}
