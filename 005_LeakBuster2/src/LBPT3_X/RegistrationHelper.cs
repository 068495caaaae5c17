namespace LBPT3_X
{
    /// <summary>
    /// The type the licence is validated against (LicenseChecker.RequestLicense).
    /// </summary>
    public class RegistrationHelper
    {
    }
}
