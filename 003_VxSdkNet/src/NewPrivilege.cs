/*
 * Carries a permission id and an integer priority, stored and returned unchanged with no checks;
 * each starts at its type's zero value.
 */
namespace VxSdkNet
{
    public class NewPrivilege
    {  
        private Privilege.PermissionIds _permissionId;  

        private int _priority;  

        public Privilege.PermissionIds PermissionId
        {
            get
            {
                return _permissionId;
            }
            set
            {
                _permissionId = value;
            }
        }

        /// <summary>
        /// Any int is accepted, including negative ones.
        /// </summary>
        public int Priority
        {
            get
            {
                return _priority;
            }

            set
            {
                _priority = value;
            }
        }

    }
}
