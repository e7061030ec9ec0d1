using System.Reflection;
using System.Resources;

namespace Obrefen.CalveLor.FFAdminTool {
    /// <summary>
    /// Static-only access point to the "FFAdminTool.FFATStrings" resources that are embedded in
    /// this assembly.
    /// </summary>
    public class ResourceStrings {
        private static ResourceManager _resourceManager;

        static ResourceStrings() {
            _resourceManager =
                new ResourceManager("FFAdminTool.FFATStrings",
                                    Assembly.GetExecutingAssembly());
        }

        // The constructor has been marked private in order to prevent users
        // from accidentally creating an instance of this object.  It is assumed
        // that all users of this class will use the static properties to access
        // a ResourceManager object.
        private ResourceStrings() {
        }

        #region AccessLevelNote

        public class AccessLevelNote {
            public static string GetString(string adminGroup, string operatorGroup) {
                // The format's {0} receives the admin group and {1} the operator group.
                string noteFormat = _resourceManager.GetString("AccessLevelNoteFormat");
                return string.Format(noteFormat, adminGroup, operatorGroup);
            }
        }

        #endregion     
    }
}
