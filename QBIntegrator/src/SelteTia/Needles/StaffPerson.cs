namespace SelteTia.Needles
{
    /// <summary>
    /// Staff member on a queued check or deposit request.
    /// </summary>
    public class StaffPerson
    {
        public string? Id { get; set; }
        public string? StaffCode { get; set; }
    }
}
