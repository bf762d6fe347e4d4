/*
 * Plain data holder for a proxy's client key, identifier, name and two server addresses.
 */
namespace AS.Core.Models
{
    public class ProxyInfo
    {
        public string ClientKey { get; set; }
        public string Guid { get; set; }
        public string Name { get; set; }
        public string ReportsApiServer { get; set; }
        public string Server { get; set; }
    }

}
