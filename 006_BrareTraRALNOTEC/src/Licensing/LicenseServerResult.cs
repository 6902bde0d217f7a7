/*
 * Holds a license server's reply: the SOAP document and a result code. The ResultCode setter maps
 * NoError onto Success and stores only the codes it names, and Success reads true only when the
 * stored code is Success.
 */
using System.Xml.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Licensing
{
    internal sealed class LicenseServerResult
    {
        /// <summary>
        /// Starts as Undefined, so Success is false until a named code is set.
        /// </summary>
        private LicenseServerResultCode _resultCode = LicenseServerResultCode.Undefined;
        private XDocument _result;

        public bool Success
        {
            get { return (_resultCode == LicenseServerResultCode.Success); }
        }
        public LicenseServerResultCode ResultCode
        {
            get { return _resultCode; }
            set
            {
                // Any value not named in these cases, Undefined included, is ignored and the
                // previous code is kept.
                switch (value)
                {
                    // NoError is stored as Success, so both make Success true and ResultCode never
                    // reads back NoError.
                    case LicenseServerResultCode.NoError:
                        _resultCode = LicenseServerResultCode.Success;
                        break;
                    case LicenseServerResultCode.Success:
                    case LicenseServerResultCode.ErrorNoMessages:
                    case LicenseServerResultCode.ErrorMessage:
                    case LicenseServerResultCode.ErrorRequiredMessage:
                    case LicenseServerResultCode.ErrorLicenseRequired:
                    case LicenseServerResultCode.ErrorLimitExceeded:
                    case LicenseServerResultCode.ErrorLicenseLimitExceeded:
                    case LicenseServerResultCode.ErrorAuthorTypeRequired:
                    case LicenseServerResultCode.ErrorMissingLicenseInfo:
                        _resultCode = value;

                        break;
                }
            }
        }
        public XDocument SoapResult
        {
            get { return _result; }
            set { _result = value; }
        }
    }
}
