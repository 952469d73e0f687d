using System;

namespace AppcationExceptions.LicenseKeyExceptions
{
    /// <summary>
    /// No licence key is registered: thrown by the licence check.
    /// </summary>
    public class NotFoundLicenseKeyException : Exception
    {
    }
}
