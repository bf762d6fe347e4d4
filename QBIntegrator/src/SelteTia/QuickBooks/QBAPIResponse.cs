/*
 * Holds the result of a QuickBooks request as plain settable properties: status code and message,
 * API type, record ID, edit sequence, names and reference number.
 */
namespace SelteTia.QuickBooks
{
    public class QBAPIResponse
    {
        public int StatusCode { get; set; }
        public string StatusMessage { get; set; }
        public string APIType { get; set; }
        public string QBRecordID { get; set; }
        public string EditSequence { get; set; }         
        public string Name { get; set; }
        public string FullName { get; set; }
        public string RefNumber { get; set; }
      
    }
}
