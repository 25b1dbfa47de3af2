// Stand-in for Xam.Plugin.Connectivity, which no registry here serves: this machine counts as
// connected.
namespace Plugin.Connectivity
{
    public class CrossConnectivity
    {
        static readonly CrossConnectivity current = new CrossConnectivity();

        public static CrossConnectivity Current => current;

        public bool IsConnected => true;
    }
}
