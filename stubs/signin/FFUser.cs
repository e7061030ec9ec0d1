// Stand-in for the sign-in service's user and permission types (not in the tree): an administrator
// holds every permission, an operator only AdministerRms.
namespace Obrefen.CalveLor.UserManagement
{
    public class Permission
    {
        public static readonly Permission AdministerRms = new Permission("AdministerRms");
        public static readonly Permission BackupAndRestoreProcessManager = new Permission("BackupAndRestoreProcessManager");
        public static readonly Permission AdministerProcessManagerUsers = new Permission("AdministerProcessManagerUsers");

        private Permission(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class FFUser
    {
        public FFUser(string id, AccountKind kind, AccessLevel level, string contact)
        {
            Id = id;
            Kind = kind;
            Level = level;
            Contact = contact;
        }

        public string Id { get; private set; }
        public AccountKind Kind { get; private set; }
        public AccessLevel Level { get; private set; }
        public string Contact { get; private set; }

        public bool HasPermission(Permission permission)
        {
            return Level == AccessLevel.Administrator || permission == Permission.AdministerRms;
        }
    }
}
