// Stand-in for the AWS Mobile SDK for Unity's RegionEndpoint (outside code, a plain stand-in): a named region.
namespace Amazon
{
    public class RegionEndpoint
    {
        public static readonly RegionEndpoint USEast1 = new RegionEndpoint("us-east-1");

        internal readonly string SystemName;

        private RegionEndpoint(string systemName) { SystemName = systemName; }
    }
}
