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
        /// <summary>
        /// The link's own keys and values.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> metadata = new System.Collections.Generic.Dictionary<string, string>();
    }

    public class BranchLinkProperties
    {
    }

    public class BranchError
    {
    }
}
