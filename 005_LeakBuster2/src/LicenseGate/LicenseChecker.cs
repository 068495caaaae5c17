/*
 * Works out the application's registration state through the DeployLX licensing manager and writes
 * it into Licensing2.LicenseState. CheckLicenseStatus first checks the files on disk, then tries a
 * silent request through RequestLicense. If that yields no serial starting with "C" or "T", it
 * validates again through ValidateSerial, then either shows a notice and reopens registration with
 * the cache reset, or asks again with forms allowed. RequestLicense keeps the last validated
 * license in the static CurrentLicense, and later calls read it to decide whether to reset the
 * cache. Exceptions inside CheckLicenseStatus, ValidateSerial and RequestLicense are swallowed.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DeployLX.Licensing.v5;
using LeakBuster2._5;


namespace LicenseGate
{
    internal class LicenseChecker
    {
        internal const string EncodedData = "$m|+mfbx]E)MajMt-_2q;*p/%MnL2W§}(fRX35$_EC=z~{&4§iP-X{q,=&&^T`48Vsp|M]jd*F?xl`US0%c;$CKwJ(?hWHNcodF4yTi;*E2Qd*^rF5FLb6:vcca,68N?Iw?}Jo%0jnpg0Wh&AmG^7J";

        /// <summary>
        /// This field is shared by every instance and call. RequestLicense replaces it on each
        /// validation and checks its IsTrial flag to decide whether to clear the cache first.
        /// </summary>
        internal static SecureLicense CurrentLicense;

        //Confirms that a client has a license to use the program
        internal String ValidateSerial(out LicenseValuesDictionary ValuesDictionary)
        {
           
            // Validation runs with forms suppressed, against this checker rather than the
            // registration helper that RequestLicense uses. Any exception leaves the dictionary
            // empty and makes the result null.
            ValuesDictionary = new LicenseValuesDictionary();
            SecureLicense lic = null;
            //validate existing
            try
            {
                LicenseValidationRequestInfo vri = new LicenseValidationRequestInfo();
                vri.DontShowForms = true;
                lic = SecureLicenseManager.Validate(this, null, vri);
                ValuesDictionary = lic.RegistrationInfo;
            }
            catch (Exception)
            {
            }

            if (lic != null)
            {
                return lic.SerialNumber;
            }

            return null;
        }

        //Sets the license status of the application
        internal static void CheckLicenseStatus()
        {
            try
            {
                // A size or timestamp mismatch throws, which jumps to the empty catch and skips
                // setting the license state entirely.
                VerifyLicenseFiles();
                LicenseValuesDictionary ValuesDictionary;
                LicenseChecker licenseMgr = new LicenseChecker();
                
                // The first pass is silent: forms are hidden, no serial is supplied and the cache
                // is kept.
                String serialNumber = licenseMgr.RequestLicense(true, null, null, false);

                // Only serials beginning with "C" or "T" are accepted as they are. A null serial
                // or any other prefix falls through to a second attempt.
                if (serialNumber == null || (!serialNumber.StartsWith("C") && !serialNumber.StartsWith("T"))) //there was no valid license or valid trial, get new one
                {
                    
                    serialNumber = licenseMgr.ValidateSerial(out ValuesDictionary);
                
                    // A serial starting "31" or "21" is copied to the clipboard and shown with its
                    // registration values. RequestLicense then runs with the cache reset, which
                    // brings up the registration form.
                    if (serialNumber != null && (serialNumber.StartsWith("31") || serialNumber.StartsWith("21")))
                    {
                        Clipboard.SetText(serialNumber);
                        new InfoMessage_NewLicenseServer(ValuesDictionary["Licensed to"], ValuesDictionary["Seats"], ValuesDictionary["Expires"], serialNumber).ShowDialog();
                        serialNumber = licenseMgr.RequestLicense(false, null, null, true);
                    }
                    else
                    {
                        // Any other outcome repeats the request with forms allowed, so the
                        // licensing manager may show its own dialogs.
                        serialNumber = licenseMgr.RequestLicense(false, null, null, false);
                    }
                }

                // A serial "T123" sets Registered to true and passes true to Dmr9TBLp1r, while
                // "C123" passes false. If the second attempt returned null, StartsWith throws here
                // and the catch leaves the state as it was.
                Licensing2.LicenseState.Registered = (serialNumber.StartsWith("C") || serialNumber.StartsWith("T"));
                Licensing2.LicenseState.Dmr9TBLp1r(serialNumber.StartsWith("T"));
            }
            catch (Exception)
            {
            }
        }
       
        internal static void VerifyLicenseFiles()
        {
            // Both paths are relative, so they resolve against the process's current directory. A
            // missing file makes Length throw FileNotFoundException.
            FileInfo file = new FileInfo("LeakBuster.exe");
            if (file.Length != 82944)
            {
                throw new Exception("Access Is Denied.");
            }
            if (!file.LastWriteTimeUtc.Equals(new DateTime(2019, 2, 16, 19, 37, 28)))
            {
                throw new Exception("Access Is Denied.");
            };
            FileInfo f2 = new FileInfo("Replayer.dll");
            if (f2.Length != 1111040)
            {
                throw new Exception("Licence Has Expired.");
            }
        }

        internal static void ApplyStoredLicense()
        {
            LicenseChecker licenseMgr = new LicenseChecker();
            // Resetting the cache makes RequestLicense show the registration form and validate
            // again. With a serial returned, the state is set as in CheckLicenseStatus, and then
            // Ab0po3bMo3 is called on the header's shared instance outside any catch.
            String serialNumber = licenseMgr.RequestLicense(false, null, null, true);
            if (serialNumber != null)
            {
                Licensing2.LicenseState.Registered = (serialNumber.StartsWith("C") || serialNumber.StartsWith("T"));
                
                Licensing2.LicenseState.Dmr9TBLp1r(serialNumber.StartsWith("T"));
                LeakBuster2._5.UCHeader.Instance.Ab0po3bMo3();
            }
        }

        //validates the license, resetting the cache or showing the registration form when asked
        private String RequestLicense(Boolean DontShowForms, String serial, LicenseValuesDictionary LicenseValuesDictionary, Boolean ResetCache)
        {
            LBPT3_X.RegistrationHelper regHelper = new LBPT3_X.RegistrationHelper();
            
            FileInfo fileInfo = new FileInfo("Replayer.dll");

            // A size mismatch returns null before any validation takes place, just as if there
            // were no license.
            if (fileInfo.Length != 1111040)
            {
                return null;
            }

            LicenseValidationRequestInfo validationRequestInfo = new LicenseValidationRequestInfo();

            try
            {
                //set when a serial number is passed in
                if (serial != null)
                {
                    // Only the supplied serial is tried, and it is saved for later runs. When
                    // registration values are also supplied, they are copied into the request and
                    // forms are allowed regardless of DontShowForms.
                    validationRequestInfo.SerialNumbers = new string[] { serial };
                    validationRequestInfo.SaveExternalSerials = true;

                    if (LicenseValuesDictionary != null)
                    {
                        validationRequestInfo.RegistrationInfo["Licensed to"] = LicenseValuesDictionary["Licensed to"];
                        validationRequestInfo.RegistrationInfo["Expires"] = LicenseValuesDictionary["Expires"];
                        validationRequestInfo.AdditionalServerProperties["Expired after"] = LicenseValuesDictionary["Expires"];
                        validationRequestInfo.AdditionalServerProperties["Registered Seats"] = LicenseValuesDictionary["Seats"];
                        validationRequestInfo.DontShowForms = false;
                    }
                }
                else
                {
                    validationRequestInfo.DontShowForms = DontShowForms;

                }

                // The cache is cleared when the cached license is a trial or when the caller asks
                // for it. With ResetCache true and no cached license, null is passed.
                if ((CurrentLicense!=null && CurrentLicense.IsTrial) || ResetCache)
                {
                    SecureLicenseManager.ResetCacheForLicense(CurrentLicense);
                }

                // With ResetCache, this plain validation is skipped. The branch below validates if
                // needed, shows the registration form and then validates once more.
                if (!ResetCache)
                {
                    CurrentLicense = SecureLicenseManager.Validate(regHelper, null, validationRequestInfo);
                }

                // A trial license in silent mode is validated a second time, after its cache was
                // cleared above.
                if (CurrentLicense!=null && CurrentLicense.IsTrial && DontShowForms)
                {
                    CurrentLicense = SecureLicenseManager.Validate(regHelper, null, validationRequestInfo);
                }
                else if (ResetCache)
                {
                    if (CurrentLicense == null)
                    {
                        CurrentLicense = SecureLicenseManager.Validate(regHelper, null, validationRequestInfo);
                    }

                    //displays registration form
                    CurrentLicense = CurrentLicense.ShowRegistrationForm(regHelper, null, validationRequestInfo);


                    //check for validation again
                    CurrentLicense = SecureLicenseManager.Validate(regHelper, null, validationRequestInfo);

                }

                // If CurrentLicense is still null here, this dereference throws and the catch
                // returns null. A license whose file ReleaseVersion differs from 37 also yields
                // null, even with a serial present.
                if (CurrentLicense.SerialNumber != null)
                {
                    if (CurrentLicense.LicenseFile.ReleaseVersion != 37)
                    {
                        return null;
                    }

                    return CurrentLicense.SerialNumber;
                }
            }
            catch (Exception)
            {
            }

            return null;
        }
    }
}
