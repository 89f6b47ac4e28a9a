/*
 * Holds editable copies of the authentication settings between loads. Load copies them out of
 * ServerSettings, clears every password field and tells the view. Validate lists what is
 * incomplete. ApplyTo writes the fields back, hashing a new administrator password and keeping the
 * stored LDAP password when none was typed. The HTTPS flag is only read at Load and feeds the OIDC
 * warning.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels
{
    /// <summary>
    /// The authentication part of the settings, edited in the main window and written into the
    /// settings on Apply.
    /// </summary>
    public class AuthenticationSettingsViewModel : ViewModelBase, IAuthenticationSettingsViewModel
    {
        /// <summary>
        /// While false, Validate and ApplyTo ignore both administrator password fields.
        /// </summary>
        private bool _changeAdminPassword;

        private string _adminPassword;

        private string _confirmAdminPassword;

        private bool _windowsSingleDomain;

        private string _domain;

        private bool _ldapEnabled;

        private string _ldapUrl;

        private string _ldapBindUser;

        private string _ldapBindPassword;

        private bool _oidcEnabled;

        /// <summary>
        /// Copied at Load and never edited here, so the OIDC warning follows the HTTPS value last
        /// loaded from the settings.
        /// </summary>
        private bool _useHttps;

        public event EventHandler LdapPasswordCleared;

        public bool ChangeAdminPassword
        {
            get { return _changeAdminPassword; }
            set { Set(ref _changeAdminPassword, value); }
        }

        public string AdminPassword
        {
            get { return _adminPassword; }
            set { Set(ref _adminPassword, value); }
        }

        public string ConfirmAdminPassword
        {
            get { return _confirmAdminPassword; }
            set { Set(ref _confirmAdminPassword, value); }
        }

        public bool WindowsSingleDomain
        {
            get { return _windowsSingleDomain; }
            set { Set(ref _windowsSingleDomain, value); }
        }

        public string Domain
        {
            get { return _domain; }
            set { Set(ref _domain, value); }
        }

        public bool LdapEnabled
        {
            get { return _ldapEnabled; }
            set { Set(ref _ldapEnabled, value); }
        }

        public string LdapUrl
        {
            get { return _ldapUrl; }
            set { Set(ref _ldapUrl, value); }
        }

        public string LdapBindUser
        {
            get { return _ldapBindUser; }
            set { Set(ref _ldapBindUser, value); }
        }

        /// <summary>
        /// Empty unless a new password is typed; the stored one is never shown.
        /// </summary>
        public string LdapBindPassword
        {
            get { return _ldapBindPassword; }
            set { Set(ref _ldapBindPassword, value); }
        }

        public bool OidcEnabled
        {
            get { return _oidcEnabled; }
            set
            {
                // Set returns true only when the value actually changed, so the warning is
                // re-evaluated only then.
                if (Set(ref _oidcEnabled, value))
                {
                    RaisePropertyChanged(nameof(ShowOidcWarning));
                }
            }
        }

        /// <summary>
        /// OIDC sends its tokens in the clear without HTTPS.
        /// </summary>
        public bool ShowOidcWarning
        {
            get { return _oidcEnabled && !_useHttps; }
        }

        /// <summary>
        /// Returns one message per problem; an empty list lets Apply go on. A password that is
        /// null, empty or only spaces is reported as blank before the match check, so at most one
        /// password message appears.
        /// </summary>
        public IList<string> Validate()
        {
            var errors = new List<string>();
            if (ChangeAdminPassword)
            {
                if (string.IsNullOrWhiteSpace(AdminPassword))
                {
                    errors.Add("The new administrator password must not be blank.");
                }
                else if (AdminPassword != ConfirmAdminPassword)
                {
                    errors.Add("The administrator passwords do not match.");
                }
            }
            // A domain or LDAP URL is required only while its option is on; with the option off, a
            // blank value passes.
            if (WindowsSingleDomain && string.IsNullOrWhiteSpace(Domain))
            {
                errors.Add("Enter the domain whose accounts may sign in.");
            }
            if (LdapEnabled && string.IsNullOrWhiteSpace(LdapUrl))
            {
                errors.Add("Enter the URL of the LDAP server.");
            }
            return errors;
        }

        /// <summary>
        /// An empty LDAP password keeps the one stored.
        /// </summary>
        public void ApplyTo(ServerSettings settings)
        {
            // The plain text is salted and hashed here; the copy in this view model stays until
            // the next Load clears it.
            if (ChangeAdminPassword)
            {
                settings.SetAdminPassword(AdminPassword);
            }
            // These values are copied even when their option is off, so they remain in the file
            // and come back at the next Load.
            settings.WindowsSingleDomain = WindowsSingleDomain;
            settings.Domain = Domain;
            settings.LdapEnabled = LdapEnabled;
            settings.LdapUrl = LdapUrl;
            settings.LdapBindUser = LdapBindUser;
            // Only null or empty means unchanged; a password of spaces is stored as typed.
            if (!string.IsNullOrEmpty(LdapBindPassword))
            {
                settings.LdapBindPassword = LdapBindPassword;
            }
            settings.OidcEnabled = OidcEnabled;
        }

        public void Load(ServerSettings settings)
        {
            // Set first because the OIDC warning reads it. If OidcEnabled keeps its value below,
            // its setter raises nothing, which is why the warning is raised explicitly afterwards.
            _useHttps = settings.UseHttps;
            ChangeAdminPassword = false;
            AdminPassword = null;
            ConfirmAdminPassword = null;
            WindowsSingleDomain = settings.WindowsSingleDomain;
            Domain = settings.Domain;
            LdapEnabled = settings.LdapEnabled;
            LdapUrl = settings.LdapUrl;
            LdapBindUser = settings.LdapBindUser;
            LdapBindPassword = null;
            OidcEnabled = settings.OidcEnabled;
            RaisePropertyChanged(nameof(ShowOidcWarning));
            // Raised last, once every field holds its loaded value.
            LdapPasswordCleared?.Invoke(this, EventArgs.Empty);
        }
    }
}
