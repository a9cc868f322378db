// Stand-in for Plugin.Fingerprint's IFingerprint: asks whether biometric authentication is available and runs it.
namespace Plugin.Fingerprint.Abstractions;

public interface IFingerprint
{
    Task<bool> IsAvailableAsync(bool allowAlternativeAuthentication = false);

    Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration authRequestConfig, CancellationToken cancellationToken = default);
}
