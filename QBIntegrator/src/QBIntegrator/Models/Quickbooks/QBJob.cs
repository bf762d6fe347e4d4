/*
 * Job record holding a short name, full name, list id and active flag.
 */
namespace QBIntegrator.Models.Quickbooks
{
    public class QBJob
    {
        public string Name { get; set; }
        public string ListId { get; set; }
        public string FullName { get; set; }
        public bool Active { get; set; }
    }
}
