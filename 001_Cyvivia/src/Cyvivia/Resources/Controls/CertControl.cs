/*
 * Shows the Windows certificate viewer dialog for an X509Certificate2 by calling
 * CryptUIDlgViewCertificate from CryptUI.dll through P/Invoke. ViewCert fills one
 * CRYPTUI_VIEWCERTIFICATE_STRUCT with the certificate's native handle, a title and a flag, then
 * passes it by reference to the native call.
 */
using System;
using System.Runtime.InteropServices;
using Cyvivia.Classes;
using System.IO.Compression;

namespace Cyvivia.Resources.Controls
{
    public class CertControl
    {
        [DllImport("CryptUI.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool CryptUIDlgViewCertificate(
            ref CRYPTUI_VIEWCERTIFICATE_STRUCT pCertViewInfo,
            ref Boolean pfPropertiesChanged);

        /// <summary>
        /// Fields are marshalled in declaration order, so their order and types must stay as they
        /// are to line up with the native structure the dialog reads.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct CRYPTUI_VIEWCERTIFICATE_STRUCT
        {
            public Int32 dwSize;
            public IntPtr hwndParent;
            public Int32 dwFlags;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string szTitle;
            public IntPtr pCertContext;
            public IntPtr rgszPurposes;
            public Int32 cPurposes;
            public IntPtr pCryptProviderData;
            public Boolean fpCryptProviderDataTrustedUsage;
            public Int32 idxSigner;
            public Int32 idxCert;
            public Boolean fCounterSigner;
            public Int32 idxCounterSigner;
            public Int32 cStores;
            public IntPtr rghStores;
            public Int32 cPropSheetPages;
            public IntPtr rgPropSheetPages;
            public Int32 nStartPage;

        }
        /// <summary>
        /// Passed in dwFlags so the dialog does not offer to add the certificate to a store.
        /// </summary>
        public const int CRYPTUI_DISABLE_ADDTOSTORE = 0x00000010;

        public static void ViewCert(System.Security.Cryptography.X509Certificates.X509Certificate2 cert)
        {
            CRYPTUI_VIEWCERTIFICATE_STRUCT viewInfo = new CRYPTUI_VIEWCERTIFICATE_STRUCT();
            // The native side reads dwSize to learn the size of the structure it was given, so it
            // is measured from the marshalled layout rather than written as a fixed number.
            viewInfo.dwSize = Marshal.SizeOf(viewInfo);
            viewInfo.pCertContext = cert.Handle;
            viewInfo.szTitle = "Certificate Info";
            viewInfo.dwFlags = CRYPTUI_DISABLE_ADDTOSTORE;
            viewInfo.nStartPage = 0;
            bool rfPropertiesChanged = false;
            bool retVal = CryptUIDlgViewCertificate(ref viewInfo, ref rfPropertiesChanged);
        }
    }
}
