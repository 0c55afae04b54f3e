/*
 * Declares an empty HttpUtility class in the System.Web namespace, with no members.
 */
namespace System.Web
{
    class HttpUtility
    {
    }
}
