using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

// The game's saved progress. Each value is kept in PlayerPrefs under its own key name, XORed with a pad
// made from the key and stored in Base64; beside it, under key + "_encryption_check", the MD5 of the key,
// the value and a secret. A value whose check does not match reads as not set.
public static class EncryptedPlayerPrefs
{
    public delegate void CurrencyBalanceChanged();

    // Raised whenever coin_currency_ID or jewel_currency_ID changes.
    public static event CurrencyBalanceChanged OnCurrencyBalanceChanged;

    private const string CheckSuffix = "_encryption_check";
    private static byte[] secret;

    public static void Init()
    {
        if (secret == null)
        {
            secret = Encoding.UTF8.GetBytes("Pelvozo dock cats 7f3a0c91");
        }
    }

    public static bool HasKey(string key)
    {
        return Read(key) != null;
    }

    public static int GetInt(string key)
    {
        int value;
        return int.TryParse(Read(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
    }

    public static void SetInt(string key, int value)
    {
        SetString(key, value.ToString(CultureInfo.InvariantCulture));
    }

    public static string GetString(string key)
    {
        return Read(key) ?? "";
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, Convert.ToBase64String(Xor(key, Encoding.UTF8.GetBytes(value))));
        PlayerPrefs.SetString(key + CheckSuffix, Check(key, value));
        if ((key == "coin_currency_ID" || key == "jewel_currency_ID") && OnCurrencyBalanceChanged != null)
        {
            OnCurrencyBalanceChanged();
        }
    }

    public static void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
        PlayerPrefs.DeleteKey(key + CheckSuffix);
    }

    // The value, or null when it is not set or its check fails.
    private static string Read(string key)
    {
        try
        {
            string value = Encoding.UTF8.GetString(Xor(key, Convert.FromBase64String(PlayerPrefs.GetString(key))));
            return PlayerPrefs.HasKey(key) && PlayerPrefs.GetString(key + CheckSuffix) == Check(key, value) ? value : null;
        }
        catch (FormatException)
        {
            return null;
        }
    }

    private static byte[] Xor(string key, byte[] bytes)
    {
        Init();
        byte[] pad = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(key + Convert.ToBase64String(secret)));
        for (int i = 0; i < bytes.Length; i++)
        {
            bytes[i] ^= pad[i % pad.Length];
        }
        return bytes;
    }

    private static string Check(string key, string value)
    {
        Init();
        StringBuilder hex = new StringBuilder();
        foreach (byte b in MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(key + "\n" + value + "\n" + Convert.ToBase64String(secret))))
        {
            hex.Append(b.ToString("X2"));
        }
        return hex.ToString();
    }
}
