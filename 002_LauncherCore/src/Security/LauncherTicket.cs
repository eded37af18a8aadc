/*
 * Writes a short-lived signed launch ticket file into a given directory and returns its path.
 * Create collects the creation and expiry times, the launcher process id, a random nonce, and the
 * user and machine names. BuildPayload joins these into one string, which is signed with
 * HMAC-SHA256 under SigningKey. The header, fields and hex signature are then written as key=value
 * lines.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace LauncherCore.Security
{
    public static class LauncherTicket
    {
        public const string ArgumentName = "-launcherticket";
        public const string SkipLauncherUiArgumentName = "-skiplauncherui";
        private const string Header = "mir2-launch-ticket-v1";

        public static string Create(string directory, int launcherProcessId, TimeSpan? lifetime = null)
        {
            Directory.CreateDirectory(directory);

            long createdUtcTicks = DateTimeOffset.UtcNow.UtcTicks;
            // Expiry defaults to 45 seconds. UtcNow is read a second time, so expiry can fall
            // slightly after created plus lifetime.
            long expiresUtcTicks = DateTimeOffset.UtcNow.Add(lifetime ?? DefaultLifetime).UtcTicks;
            // The 32 random bytes become 64 uppercase hex characters.
            string nonce = Convert.ToHexString(RandomNumberGenerator.GetBytes(32));
            string user = Environment.UserName ?? string.Empty;
            string machine = Environment.MachineName ?? string.Empty;

            string payload = BuildPayload(createdUtcTicks, expiresUtcTicks, launcherProcessId, nonce, user, machine);
            // The signature covers the raw user and machine text, but the file stores them
            // base64url-encoded, so a reader must decode them before recomputing the HMAC.
            string signature = Convert.ToHexString(HMACSHA256.HashData(SigningKey, Encoding.UTF8.GetBytes(payload)));

            // GUID format "N" gives 32 hex digits without hyphens, so each call writes a new file.
            string ticketPath = Path.Combine(directory, $"mir2-launch-{Guid.NewGuid():N}.ticket");
            File.WriteAllLines(ticketPath, new[]
            {
                Header,
                $"created={createdUtcTicks}",
                $"expires={expiresUtcTicks}",
                $"pid={launcherProcessId}",
                "nonce=" + nonce,
                "user=" + ToBase64Url(user),
                "machine=" + ToBase64Url(machine),
                "signature=" + signature
            });

            return ticketPath;
        }

        /// <summary>
        /// Field order and the '\n' separator define the signed bytes. Invariant culture keeps the
        /// numbers free of locale formatting.
        /// </summary>
        private static string BuildPayload(long createdUtcTicks, long expiresUtcTicks, int launcherProcessId, string nonce, string user, string machine)
        {
            return string.Join('\n', new[]
            {
                createdUtcTicks.ToString(CultureInfo.InvariantCulture),
                expiresUtcTicks.ToString(CultureInfo.InvariantCulture),
                launcherProcessId.ToString(CultureInfo.InvariantCulture),
                nonce,
                user,
                machine
            });
        }

        /// <summary>
        /// Gives URL-safe base64 without padding, so no value can break the line-based file. For
        /// example, "ab" becomes "YWI=" and then "YWI".
        /// </summary>
        private static string ToBase64Url(string value)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(value))
                .TrimEnd('=')
                .Replace('+', '-')
                .Replace('/', '_');
        }

        private static readonly TimeSpan DefaultLifetime = TimeSpan.FromSeconds(45d);

        /// <summary>
        /// The key is the 32-byte SHA-256 digest of a fixed string, computed once per process.
        /// </summary>
        private static readonly byte[] SigningKey = SHA256.HashData(Encoding.UTF8.GetBytes("SIGNING_KEY_PLACEHOLDER"));
    }
}
