using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

// The game's saved progress. Each value is kept in PlayerPrefs under its own key name, as a string:
// the UTF-8 text of the value XORed with a pad derived from the key, in Base64. Beside it,
// under key + "_encryption_check", is the MD5 (hex) of the key, the plain value and a secret.
// A value whose check is missing or does not match (edited by hand, copied from another key)
// reads as not set: HasKey false, GetInt 0, GetString "".
public static class EncryptedPlayerPrefs
{
    public delegate void CurrencyBalanceChanged();

    private const string CheckSuffix = "_encryption_check";
    private const string PadSecret = "Pelvozo dock cats: pad 7f3a";
    private const string CheckSecret = "Pelvozo dock cats: check 0c91";
    private const string CoinKey = "coin_currency_ID";
    private const string JewelKey = "jewel_currency_ID";

    private static bool initialised;
    private static byte[] padSecretBytes;
    private static byte[] checkSecretBytes;
    private static CurrencyBalanceChanged currencyBalanceChanged;

    // Raised after coin_currency_ID or jewel_currency_ID is written or deleted.
    // A handler that is already subscribed is not added a second time: the handlers of
    // IAPManager and ConfirmButton subscribe themselves again each time they run.
    public static event CurrencyBalanceChanged OnCurrencyBalanceChanged
    {
        add
        {
            if (value == null)
            {
                return;
            }
            if (currencyBalanceChanged != null && Array.IndexOf(currencyBalanceChanged.GetInvocationList(), value) >= 0)
            {
                return;
            }
            currencyBalanceChanged += value;
        }
        remove
        {
            currencyBalanceChanged -= value;
        }
    }

    // Sets up the key material; calling it again does nothing.
    public static void Init()
    {
        if (initialised)
        {
            return;
        }
        padSecretBytes = Encoding.UTF8.GetBytes(PadSecret);
        checkSecretBytes = Encoding.UTF8.GetBytes(CheckSecret);
        initialised = true;
    }

    public static bool HasKey(string key)
    {
        string value;
        return TryRead(key, out value);
    }

    public static int GetInt(string key)
    {
        string value;
        int result;
        if (TryRead(key, out value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
        {
            return result;
        }
        return 0;
    }

    public static void SetInt(string key, int value)
    {
        Write(key, value.ToString(CultureInfo.InvariantCulture));
    }

    public static string GetString(string key)
    {
        string value;
        if (TryRead(key, out value))
        {
            return value;
        }
        return "";
    }

    public static void SetString(string key, string value)
    {
        Write(key, value ?? "");
    }

    public static void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
        PlayerPrefs.DeleteKey(key + CheckSuffix);
        RaiseIfCurrency(key);
    }

    private static void Write(string key, string value)
    {
        Init();
        PlayerPrefs.SetString(key, Encrypt(key, value));
        PlayerPrefs.SetString(key + CheckSuffix, Check(key, value));
        RaiseIfCurrency(key);
    }

    private static bool TryRead(string key, out string value)
    {
        Init();
        value = "";
        if (!PlayerPrefs.HasKey(key) || !PlayerPrefs.HasKey(key + CheckSuffix))
        {
            return false;
        }
        string plain;
        if (!TryDecrypt(key, PlayerPrefs.GetString(key), out plain))
        {
            return false;
        }
        if (!string.Equals(Check(key, plain), PlayerPrefs.GetString(key + CheckSuffix), StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }
        value = plain;
        return true;
    }

    private static string Encrypt(string key, string plain)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(plain);
        Xor(bytes, Pad(key));
        return Convert.ToBase64String(bytes);
    }

    private static bool TryDecrypt(string key, string stored, out string plain)
    {
        plain = "";
        if (string.IsNullOrEmpty(stored))
        {
            return false;
        }
        byte[] bytes;
        try
        {
            bytes = Convert.FromBase64String(stored);
        }
        catch (FormatException)
        {
            return false;
        }
        Xor(bytes, Pad(key));
        plain = Encoding.UTF8.GetString(bytes);
        return true;
    }

    // The pad depends on the key, so a value copied under another key no longer decrypts to itself.
    private static byte[] Pad(string key)
    {
        return MD5.HashData(Concat(Encoding.UTF8.GetBytes(key), padSecretBytes));
    }

    private static void Xor(byte[] bytes, byte[] pad)
    {
        for (int i = 0; i < bytes.Length; i++)
        {
            bytes[i] ^= (byte)(pad[i % pad.Length] + i / pad.Length);
        }
    }

    private static string Check(string key, string plain)
    {
        byte[] text = Encoding.UTF8.GetBytes(key + "\n" + plain + "\n");
        return Convert.ToHexString(MD5.HashData(Concat(text, checkSecretBytes))).ToLowerInvariant();
    }

    private static byte[] Concat(byte[] first, byte[] second)
    {
        byte[] result = new byte[first.Length + second.Length];
        Buffer.BlockCopy(first, 0, result, 0, first.Length);
        Buffer.BlockCopy(second, 0, result, first.Length, second.Length);
        return result;
    }

    private static void RaiseIfCurrency(string key)
    {
        if (key != CoinKey && key != JewelKey)
        {
            return;
        }
        CurrencyBalanceChanged handlers = currencyBalanceChanged;
        if (handlers == null)
        {
            return;
        }
        // One failing handler (a counter whose object is gone) must not stop the others,
        // nor the purchase or reward that changed the balance.
        foreach (Delegate handler in handlers.GetInvocationList())
        {
            try
            {
                ((CurrencyBalanceChanged)handler)();
            }
            catch (Exception exception)
            {
                Debug.Log(exception);
            }
        }
    }
}
