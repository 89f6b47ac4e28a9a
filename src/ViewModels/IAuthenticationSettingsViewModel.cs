using System;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels
{
    public interface IAuthenticationSettingsViewModel
    {
        /// <summary>
        /// Raised when the settings are loaded, so the view clears the LDAP password it shows.
        /// </summary>
        event EventHandler LdapPasswordCleared;
    }
}
