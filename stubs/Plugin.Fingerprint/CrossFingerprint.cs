// Stand-in for Plugin.Fingerprint's CrossFingerprint: no biometric sensor here, so it always answers "not available".
using Plugin.Fingerprint.Abstractions;

namespace Plugin.Fingerprint;

public static class CrossFingerprint
{
    private static readonly Lazy<IFingerprint> current = new(() => new NoFingerprint());

    public static IFingerprint Current => current.Value;

    /// <summary>A device without biometric authentication.</summary>
    private sealed class NoFingerprint : IFingerprint
    {
        public Task<bool> IsAvailableAsync(bool allowAlternativeAuthentication = false) => Task.FromResult(false);

        public Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration authRequestConfig, CancellationToken cancellationToken = default)
            => Task.FromResult(new FingerprintAuthenticationResult { Authenticated = false, ErrorMessage = "Biometric authentication is not available." });
    }
}
