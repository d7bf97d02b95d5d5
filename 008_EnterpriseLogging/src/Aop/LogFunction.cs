/*
 * A delegate that produces log text, told whether to include arguments.
 */
namespace Enterprise.Logging.Aop
{
    public delegate string LogFunction(bool doLogArguments);
}
