// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject) and for the Java side
// the game calls through it: the player's activity with the platform's sign-in, share and billing
// SDKs, and the image helpers (FileUtil). There is no Java here. The activity answers as those SDKs
// do, through UnitySendMessage (delivered on the next frame): a login with an openid made for this
// device and fresh tokens; a purchase as not paid (PayCancel, or BuyResult with a failure code),
// unless a test sets PurchasesPaid. Logout, share, quit and the end of a level do nothing, as on a
// device without those SDKs; the GIF conversion of downloaded bytes saves them where asked.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>Set only by a test's own call: the store answers purchases as paid.</summary>
        public static bool PurchasesPaid;

        readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("Android call " + className + "." + methodName + "(" + string.Join(", ", args.Where(a => a is string || a is int)) + ")");
            if (className != "com.unity3d.player.UnityPlayer.currentActivity") return;
            switch (methodName)
            {
                case "login":
                    Engine.UnitySendMessage("PlatformLogin", "LoginMessage", LoginReply());
                    break;
                case "iapPay": // (price in fen, name, payCode)
                    Engine.UnitySendMessage("PlatformPay", PurchasesPaid ? "PaySucc" : "PayCancel", (string)args[2]);
                    break;
                case "openTencentPay":
                    Engine.UnitySendMessage("AndroidPurchaseController", "BuyResult", PurchasesPaid ? "0" : "-1");
                    break;
            }
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Debug.Log("Android call " + className + "." + methodName);
            // The bytes of a downloaded GIF are saved where the caller then reads its image.
            if (methodName == "gifConvertPng" && args.Length == 2) File.WriteAllBytes((string)args[1], (byte[])args[0]);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (typeof(FieldType) == typeof(AndroidJavaObject)) return (FieldType)(object)new AndroidJavaObject(className + "." + fieldName);
            return default(FieldType);
        }

        public void Dispose() { }

        /// <summary>The sign-in SDK's reply: this device's openid, new tokens each login.</summary>
        static string LoginReply()
        {
            string device = Environment.MachineName + "/" + Environment.UserName;
            string openid;
            using (MD5 md5 = MD5.Create())
                openid = BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(device))).Replace("-", "");
            return MiniJSON.Json.Serialize(new Dictionary<string, object>
            {
                { "openid", openid },
                { "access_token", Guid.NewGuid().ToString("N").ToUpper() },
                { "pay_token", Guid.NewGuid().ToString("N").ToUpper() },
                { "pf", "android" },
                { "pfkey", Guid.NewGuid().ToString("N") },
            });
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
