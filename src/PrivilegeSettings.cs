namespace NationalInstruments.Web.ServerConfiguration
{
    public class PrivilegeSettings
    {
        public string Name { get; set; }

        /// <summary>
        /// The roles granted the privilege, separated by commas.
        /// </summary>
        public string Roles { get; set; }
    }
}
