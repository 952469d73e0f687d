using System;

namespace AppcationExceptions.LicenseKeyExceptions
{
    /// <summary>
    /// The licence key has expired: thrown by the licence check.
    /// </summary>
    public class ExpiredDateException : Exception
    {
    }
}
