/*
 * Data holder for a job entry: name, list id, full name and active flag.
 */
namespace QBIntegrator.Models
{
    public class QBJob
    {
        public string Name { get; set; }
        public string ListId { get; set; }
        public string FullName { get; set; }
        public bool Active { get; set; }
    }
}
