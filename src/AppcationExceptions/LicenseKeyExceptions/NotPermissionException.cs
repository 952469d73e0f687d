using System;

namespace AppcationExceptions.LicenseKeyExceptions
{
    /// <summary>
    /// The licence key does not cover this module: thrown by the licence check.
    /// </summary>
    public class NotPermissionException : Exception
    {
    }
}
