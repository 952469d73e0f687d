using System;

namespace AppcationExceptions
{
    /// <summary>
    /// Error raised by the application's own code; Source names the class and method it came from.
    /// </summary>
    public class CommonException : Exception
    {
        public CommonException(string message, string className, string methodName)
            : base(message)
        {
            Source = className + "." + methodName;
        }
    }
}
