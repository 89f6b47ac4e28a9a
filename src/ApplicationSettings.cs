using System.Collections.Generic;

namespace NationalInstruments.Web.ServerConfiguration
{
    /// <summary>
    /// An application installed in the web server; the program edits only its privileges' roles.
    /// </summary>
    public class ApplicationSettings
    {
        public string Name { get; set; }

        public List<PrivilegeSettings> Privileges { get; set; } = new List<PrivilegeSettings>();
    }
}
