// NO LICENCE EVER VALIDATES IN THIS BUILD. No licence key exists here and none can be made: no
// setting, date, file (such as beldaviaLicense.config) or other class turns a check into a pass.
// ValidateLicense and GetLicenseData always throw LicenseException, so every caller takes its own
// unlicensed path (the server draws its UNREGISTERED text over map images, the SharePoint licence
// page shows its error, the diagnostics report the exception).
using System;

namespace Beldavia.License
{
    /// <summary>
    /// The licence check. It always refuses: there is no key to verify a licence with.
    /// </summary>
    public static class LicenseRuntime
    {
        private const string NoLicenseMessage = "No valid license: this installation holds no license key, so no license can be validated.";

        /// <summary>
        /// Validates the licence for <paramref name="context"/>; always throws
        /// <see cref="LicenseException"/>.
        /// </summary>
        public static void ValidateLicense(object context)
        {
            throw new LicenseException(NoLicenseMessage);
        }

        /// <summary>
        /// Reads the data of the valid licence for <paramref name="context"/>; always throws
        /// <see cref="LicenseException"/>, because no licence is valid.
        /// </summary>
        public static LicenseData GetLicenseData(object context)
        {
            throw new LicenseException(NoLicenseMessage);
        }
    }
}
