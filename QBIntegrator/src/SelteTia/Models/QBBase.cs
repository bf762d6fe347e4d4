/*
 * Base for the list-style models, giving each derived type a string ListID.
 */
namespace SelteTia.Models
{
    public class QBBase
    {
        public string ListID { get; set; }
  
    }
}
