// Stand-in for Unity IAP receipt validation (UnityEngine.Purchasing.Security): the check stays in force — the validator accepts no receipt.
using System;

namespace UnityEngine.Purchasing.Security
{
    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message)
        {
        }
    }

    public interface IPurchaseReceipt
    {
    }

    public class GooglePlayReceipt : IPurchaseReceipt
    {
        public string purchaseToken { get; private set; }
    }

    public class AppleInAppPurchaseReceipt : IPurchaseReceipt
    {
    }

    public class CrossPlatformValidator
    {
        /// <summary>
        /// The keys and bundle id are ignored; Unity IAP's validator checks receipts with them.
        /// </summary>
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
        }

        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            throw new IAPSecurityException("The stand-in validator accepts no receipt.");
        }
    }
}
