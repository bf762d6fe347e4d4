namespace SelteTia.Models.Quickbooks
{
    /// <summary>
    /// ListID is the QuickBooks list id, kept as a string.
    /// </summary>
    public class QBBase 
    {
        /// <summary>
        /// ListID returned as string.
        /// </summary>
        /// <value></value>
        public string ListID { get; set; }
    }
}
