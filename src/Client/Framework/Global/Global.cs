// Stand-in for the licence check: the licence comes from the licence server, which can't be had here,
// so no licence is ever held and every feature is refused. No key, setting or switch changes that.
using PELDEBEX.ServerCluster.License;

namespace PELDEBEX.Client.Global
{
    public static class Global
    {
        /// <summary>Whether the licence allows the client feature: never, as no licence can be had.</summary>
        public static bool IsEnabled(ClientFeatureType feature) => false;
    }
}
