// Stand-in for the DeployLX Licensing v5 library (commercial, not served by any registry).
// Only the members LicenseGate.LicenseChecker calls. It holds no licence store and talks to no licence server:
// every validation, and the registration form, refuses, so no serial, key or trial ever passes.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DeployLX.Licensing.v5
{
    public class LicenseValuesDictionary
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public string this[string key]
        {
            get { string value; return values.TryGetValue(key, out value) ? value : null; }
            set { values[key] = value; }
        }
    }

    public class LicenseValidationRequestInfo
    {
        public bool DontShowForms;
        public string[] SerialNumbers;
        public bool SaveExternalSerials;
        public LicenseValuesDictionary RegistrationInfo = new LicenseValuesDictionary();
        public LicenseValuesDictionary AdditionalServerProperties = new LicenseValuesDictionary();
    }

    public class LicenseFile
    {
        public int ReleaseVersion;
    }

    public class SecureLicense
    {
        public string SerialNumber;
        public bool IsTrial;
        public LicenseValuesDictionary RegistrationInfo = new LicenseValuesDictionary();
        public LicenseFile LicenseFile = new LicenseFile();

        public SecureLicense ShowRegistrationForm(object instance, Type type, LicenseValidationRequestInfo info)
        {
            return SecureLicenseManager.Validate(instance, type, info);
        }
    }

    public static class SecureLicenseManager
    {
        // Always refuses: there is no licence to validate against.
        public static SecureLicense Validate(object instance, Type type, LicenseValidationRequestInfo info)
        {
            Type licensed = type ?? instance?.GetType() ?? typeof(object);
            throw new LicenseException(licensed, instance, "No valid licence.");
        }

        public static void ResetCacheForLicense(SecureLicense license)
        {
        }
    }
}
