using System;

namespace TstJWS.MoadianLib
{
    /// <summary>
    /// An error whose message is shown to the user as it is.
    /// </summary>
    class ExceptionMoadian : Exception
    {
        public ExceptionMoadian(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// A server reply was read before one was received.
    /// </summary>
    class ExceptionNull : ExceptionMoadian
    {
        public ExceptionNull() : base("پاسخی از سرور دریافت نشده است")
        {
        }
    }
}
