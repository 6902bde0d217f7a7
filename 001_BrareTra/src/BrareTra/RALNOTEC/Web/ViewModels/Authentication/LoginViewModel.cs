/*
 * Holds what the login page shows and what comes back from it: the authentication option, label
 * and placeholder texts, the network domain choices, flags that hide individual login methods, and
 * posted values such as the remember-me choice and return URL. The label fields start from
 * AuthenticationResources, so a new instance already carries that text and a caller sets a label
 * only to replace it. Every property is a plain getter and setter with no checks or logic, so any
 * rule linking two values must be enforced by whoever fills the model.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using Ninject;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.WebResources;

namespace BrareTra.RALNOTEC.Web.ViewModels.Authentication
{
    /// <summary>
    /// Represents a login view model
    /// </summary>
    public class LoginViewModel
    {
        /// <summary>
        /// Standard is the option in effect until a caller assigns another.
        /// </summary>
        private PAAuthenticationOption _authOption = PAAuthenticationOption.Standard;
        /// <summary>
        /// These initializers run when each instance is constructed, giving every label and
        /// placeholder its resource text without any setter being called.
        /// </summary>
        private string _instructions = AuthenticationResources.LoginInstructions;
        private string _nameOrPIN = AuthenticationResources.LoginNameOrPIN;
        private string _namePlaceholder = AuthenticationResources.LoginNamePlaceholder;
        private string _pINLoginLink = AuthenticationResources.LoginPINLoginLink;
        private string _password = AuthenticationResources.LoginPassword;
        private string _passwordPlaceholder = AuthenticationResources.LoginPasswordPlaceholder;
        /// <summary>
        /// Stays null until a caller supplies the list, so a view reading it has to allow for null.
        /// </summary>
        private List<SelectListItem> _networkDomains;
        /// <summary>
        /// Holds the chosen domain; nothing here checks that it appears in NetworkDomains.
        /// </summary>
        private string _domainName;
        private bool _allowNetworkOnly = false;
        /// <summary>
        /// Starts true, so if the default binder builds a new instance from a post that omits this
        /// field, it stays true.
        /// </summary>
        private bool _rememberMe = true;
        private string _returnUrl;

        public PAAuthenticationOption AuthOption
        {
            get { return _authOption; }
            set { _authOption = value; }
        }
        public string Instructions
        {
            get { return _instructions; }
            set { _instructions = value; }
        }
        public string NameOrPIN
        {
            get { return _nameOrPIN; }
            set { _nameOrPIN = value; }
        }
        public string NamePlaceholder
        {
            get { return _namePlaceholder; }
            set { _namePlaceholder = value; }
        }
        public string PINLoginLink
        {
            get { return _pINLoginLink; }
            set { _pINLoginLink = value; }
        }
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }
        public string PasswordPlaceholder
        {
            get { return _passwordPlaceholder; }
            set { _passwordPlaceholder = value; }
        }

        public bool AllowNetworkOnly
        {
            get { return _allowNetworkOnly; }
            set { _allowNetworkOnly = value; }
        }
        public bool RememberMe
        {
            get { return _rememberMe; }
            set { _rememberMe = value; }
        }
        public string ReturnUrl
        {
            get { return _returnUrl; }
            set { _returnUrl = value; }
        }

        /// <summary>
        /// Items for the domain drop-down; the setter stores the list reference as given, so later
        /// changes made through that list are seen here.
        /// </summary>
        public List<SelectListItem> NetworkDomains
        {
            get
            {
                return _networkDomains;
            }
            set
            {
                _networkDomains = value;
            }
        }

        public string DomainName
        {
            get
            {
                return _domainName;
            }
            set
            {
                _domainName = value;
            }
        }

        // What the login page shows and the login action reports back.
        public string UserName { get; set; }
        /// <summary>
        /// This flag and ErrorMessageText are set separately, and nothing here keeps the two in
        /// step.
        /// </summary>
        public bool HasErrorMessage { get; set; }
        public string ErrorMessageText { get; set; }
        public string WindowsAutoLoginText { get; set; }
        public string ActiveDirectoryLoginText { get; set; }
        /// <summary>
        /// The Hide flags default to false, so each login method is shown unless a caller hides it.
        /// </summary>
        public bool HideActiveDirectoryAuthentication { get; set; }
        public bool HideExplicitPAUserAuthentication { get; set; }
        public bool HideWindowsAutoLogin { get; set; }
        public string AuthenticationAuthorityIsRoleProvider { get; set; }
        public string AuthenticationAuthorityIsActiveDirectoryProvider { get; set; }
        public string AuthenticationAuthorityIsAllProvider { get; set; }
        public bool ResetPasswordVisibility { get; set; }
        public string SetOldWebPortalPasswordValue { get; set; }
        /// <summary>
        /// Nullable, so an unset value stays null and is distinct from both true and false.
        /// </summary>
        public bool? HasNetworkRoamingToken { get; set; }
    }
}
