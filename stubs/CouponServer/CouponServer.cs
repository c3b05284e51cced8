// Stand-in for the game's coupon server (coupons.php, not available here): answers ?k=KEY from its own key list, encrypted as EasyCrypt.Decrypt reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

public static class CouponServer
{
    public class CouponKey
    {
        public string key;
        public bool active;
        public DateTime expires;
        public List<Dictionary<string, string>> result;
    }

    // Usage: CouponServer PORT [KEYS_FILE]; serves until killed.
    public static void Main(string[] args)
    {
        string keysFile = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "coupon-keys.json");
        Start(int.Parse(args[0]), keysFile);
        Console.WriteLine("coupon server on 127.0.0.1:" + args[0]);
        System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
    }

    public static HttpListener Start(int port, string keysFile)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        listener.BeginGetContext(OnRequest, (listener, keysFile));
        return listener;
    }

    private static void OnRequest(IAsyncResult ar)
    {
        var (listener, keysFile) = ((HttpListener, string))ar.AsyncState;
        if (!listener.IsListening) return;
        HttpListenerContext context = listener.EndGetContext(ar);
        listener.BeginGetContext(OnRequest, ar.AsyncState);
        bool isCoupons = context.Request.Url.AbsolutePath.EndsWith("/coupons.php");
        byte[] body = Encoding.UTF8.GetBytes(isCoupons ? Encrypt(JsonConvert.SerializeObject(Answer(context.Request.QueryString["k"], keysFile))) : "");
        context.Response.StatusCode = isCoupons ? 200 : 404;
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }

    // The reply the game's CouponVo reads: status "success" with the key's results, or "failed" with a reason.
    public static object Answer(string key, string keysFile)
    {
        if (string.IsNullOrEmpty(key)) return Failed(key, "INPUT EMPTY");
        List<CouponKey> keys;
        try { keys = JsonConvert.DeserializeObject<List<CouponKey>>(File.ReadAllText(keysFile)); }
        catch (Exception) { return Failed(key, "DB ERROR"); }
        CouponKey found = keys.Find(k => k.key == key);
        if (found == null) return Failed(key, "KEY INVALID");
        if (!found.active) return Failed(key, "KEY INACTIVE");
        if (found.expires < DateTime.UtcNow) return Failed(key, "KEY EXPIRED");
        return new { status = "success", key, result = found.result };
    }

    private static object Failed(string key, string reason)
    {
        return new { status = "failed", key, reason };
    }

    // What EasyCrypt.Decrypt(text, "") undoes: Base64 of a random 16-byte IV followed by AES-256-CBC (PKCS7) of the
    // UTF-8 text, keyed by SHA-256 of the (empty) password.
    public static string Encrypt(string text)
    {
        using Aes aes = Aes.Create();
        aes.Key = SHA256.HashData(Array.Empty<byte>());
        byte[] iv = RandomNumberGenerator.GetBytes(16);
        byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(text), iv, PaddingMode.PKCS7);
        byte[] data = new byte[iv.Length + cipher.Length];
        iv.CopyTo(data, 0);
        cipher.CopyTo(data, iv.Length);
        return Convert.ToBase64String(data);
    }
}
