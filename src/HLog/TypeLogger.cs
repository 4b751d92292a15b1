/*
 * Public choice of log output target, where None is zero and the default value.
 */
namespace HLog
{
    public enum TypeLogger
    {
        None,
        Console,
        File
    }
}
