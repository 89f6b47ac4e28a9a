using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace NationalInstruments.Web.ServerConfiguration
{
    /// <summary>
    /// The web server's settings as stored in its configuration file. A new instance holds the
    /// defaults.
    /// </summary>
    public class ServerSettings
    {
        public bool IsConfigured { get; set; }

        public int Port { get; set; } = 9090;

        public bool UseHttps { get; set; }

        public bool UseInstalledCertificate { get; set; }

        public bool AllowRemote { get; set; }

        public bool CorsEnabled { get; set; }

        /// <summary>
        /// An array, so reading the file replaces the default rather than adding to it.
        /// </summary>
        public string[] AdminUsers { get; set; } = { "admin" };

        public string AdminPasswordHash { get; set; }

        public bool WindowsSingleDomain { get; set; }

        public string Domain { get; set; }

        public bool LdapEnabled { get; set; }

        public string LdapUrl { get; set; }

        public string LdapBindUser { get; set; }

        public string LdapBindPassword { get; set; }

        public bool OidcEnabled { get; set; }

        /// <summary>
        /// Written by the web server as it installs applications.
        /// </summary>
        public List<ApplicationSettings> Applications { get; set; } = new List<ApplicationSettings>();

        /// <summary>
        /// Stores a salted PBKDF2 hash as "salt:hash" in Base64.
        /// </summary>
        public void SetAdminPassword(string password)
        {
            using (var derive = new Rfc2898DeriveBytes(password, 16, 10000))
            {
                AdminPasswordHash = Convert.ToBase64String(derive.Salt) + ":" + Convert.ToBase64String(derive.GetBytes(32));
            }
        }
    }
}
