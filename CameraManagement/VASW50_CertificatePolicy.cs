/*
 * Supplies an ICertificatePolicy whose CheckValidationResult decides from the problem code alone
 * whether a server certificate is accepted; the service point, certificate and request are not
 * read.
 */
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
    public class VASW50_CertificatePolicy : ICertificatePolicy
    {
        private enum CertificateProblem : uint
        {
            CERT_E_NONE = (0),
            CERT_E_UNTRUSTEDROOT = (0x800B0109),
            CERT_E_EXPIRED = (0x800B0101),
            CERT_E_CN_NO_MATCH = (0x800B010F)
        }

        public bool CheckValidationResult(ServicePoint srvPoint,
        X509Certificate certificate, WebRequest request, int certificateProblem)
        {
            // The int code is cast through uint so that values such as 0x800B0109, negative as an
            // int, match the enum constants; codes other than the four listed return false.
            switch ((CertificateProblem)(uint)certificateProblem)
            {
                case CertificateProblem.CERT_E_NONE:
                case CertificateProblem.CERT_E_EXPIRED:
                case CertificateProblem.CERT_E_UNTRUSTEDROOT:
                case CertificateProblem.CERT_E_CN_NO_MATCH:
                    return true;
            }
            return false;
        }
    }
}
