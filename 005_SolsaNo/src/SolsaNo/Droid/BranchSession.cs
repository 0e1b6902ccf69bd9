extern alias standins;
using BranchXamarinSDK;

namespace SolsaNo.Droid
{
    /// <summary>
    /// Hands the Branch package's session callbacks on to the App, which takes the stand-in's types: the
    /// link's own keys (its custom metadata, such as the mentor code "m") become the stand-in object's metadata.
    /// </summary>
    public class BranchSession : IBranchBUOSessionInterface
    {
        readonly App app;

        public BranchSession(App app)
        {
            this.app = app;
        }

        public void InitSessionComplete(BranchUniversalObject buo, BranchLinkProperties blp)
        {
            var link = new standins::BranchXamarinSDK.BranchUniversalObject();
            foreach (var entry in buo.metadata.GetCustomMetadata())
                link.metadata[entry.Key] = entry.Value;
            app.InitSessionComplete(link, new standins::BranchXamarinSDK.BranchLinkProperties());
        }

        public void SessionRequestError(BranchError error)
        {
            app.SessionRequestError(new standins::BranchXamarinSDK.BranchError());
        }
    }
}
