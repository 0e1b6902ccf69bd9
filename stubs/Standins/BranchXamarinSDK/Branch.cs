// Stand-in for BranchXamarinSDK's callback interfaces and the types they pass.
namespace BranchXamarinSDK
{
    public interface IBranchBUOSessionInterface
    {
        void InitSessionComplete(BranchUniversalObject buo, BranchLinkProperties blp);
        void SessionRequestError(BranchError error);
    }

    public interface IBranchUrlInterface
    {
        void ReceivedUrl(string uri);
        void UrlRequestError(BranchError error);
    }

    public class BranchUniversalObject
    {
    }

    public class BranchLinkProperties
    {
    }

    public class BranchError
    {
    }
}
