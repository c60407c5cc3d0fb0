/*
 * Stand-in for the Moonlit.AspNetCore framework package, which no registry serves: only the
 * members that src/ and the example call.
 */
namespace Moonlit.AspNetCore.Core
{
    public class AspNetCoreRemoteAccessor : IRemoteAccessor
    {
    }
}

namespace Moonlit.AspNetCore.OpenApi.TokenAuthentication
{
    public class ApiResult
    {
        public int ErrorCode { get; set; }
        public object Data { get; set; }
    }
}
