/*
 * An ExceptionMoadian that takes no arguments and always carries the same fixed message.
 */
namespace TstJWS.MoadianLib.ErrorHandling
{
    class DateException : ExceptionMoadian
    {
        public DateException() : base("تاریخ وارد شده صحیح نمی باشد")
        {    
        }
    }
}
