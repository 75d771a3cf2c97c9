/*
 * Holds the settings and credentials for validating an LDAP connection as plain settable
 * properties, with no checks or defaults of its own, so each value is whatever the caller assigns.
 */
namespace VxSdkNet
{
   public class LdapValidationCredentials
   {
      // Properties
      public string BaseDn { get; set; }

      public bool IsServerTlsEnabled { get; set; }

      public bool IsSsoEnabled { get; set; }

      public bool IsTwoStageBindingEnabled { get; set; }

      public string ObjectClasses { get; set; }

      public string Password { get; set; }

      public string SearchAttributes { get; set; }

      public string SearchDnAccount { get; set; }

      public string SearchDnPassword { get; set; }

      public string ServerName { get; set; }

      /// <summary>
      /// Not range-checked here, so any int, including zero or a negative value, is kept as
      /// assigned.
      /// </summary>
      public int ServerPort { get; set; }

      public string SsoDomain { get; set; }

      public bool UseLdapUsersAndRoles { get; set; }

      public string Username { get; set; }

      public string VxRootDn { get; set; }

      public string VxSystemDn { get; set; }
   }
}
