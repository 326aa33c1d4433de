// Stand-in for the Branch Xamarin SDK's IBranchSessionInterface: what an app gets when its Branch session starts.
using System.Collections.Generic;

namespace BranchXamarinSDK
{
    public interface IBranchSessionInterface
    {
        void InitSessionComplete(Dictionary<string, object> data);
        void SessionRequestError(BranchError error);
    }
}
