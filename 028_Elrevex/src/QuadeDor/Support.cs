using Microsoft.Win32;
using System;
using System.Security.Cryptography;
using System.Text;

namespace QuadeDor
{
    /// <summary>Reader modes as the server numbers them.</summary>
    internal enum AccessModes { LOCK, CARD, POC, PAC, UNLOCK, FAC }

    /// <summary>Persistent per-root values (the event subscription id), in the user's registry.</summary>
    internal static class ElrevexRegistry
    {
        private const string KEY = @"Software\lenelog_run\subscriptions";

        internal static int? GetLastSubscriptionId(string rootId)
        {
            using (var key = Registry.CurrentUser.OpenSubKey(KEY))
                return key?.GetValue(rootId) as int?;
        }

        internal static void SetLastSubscriptionId(string rootId, int? id)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(KEY))
                if (id.HasValue) key.SetValue(rootId, id.Value, RegistryValueKind.DWord);
                else key.DeleteValue(rootId, false);
        }
    }

    internal static class CryptoUtils
    {
        /// <summary>AES-256-CBC of Base64 text; key SHA-256 of the guid's bytes, IV the guid's bytes.</summary>
        internal static string DecryptAES256(string cipherText, Guid key)
        {
            if (string.IsNullOrEmpty(cipherText)) return cipherText;
            using (var aes = Aes.Create())
            using (var sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(key.ToByteArray());
                aes.IV = key.ToByteArray();
                var data = Convert.FromBase64String(cipherText);
                return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }
    }
}

namespace SPRObjects
{
    /// <summary>Reference objects known by a numeric server id.</summary>
    public interface ILNLIDObjectBase { }
}
