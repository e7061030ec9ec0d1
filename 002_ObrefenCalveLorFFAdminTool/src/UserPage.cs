using System;
using System.Windows.Forms;
using Obrefen.CalveLor.UserManagement;

namespace Obrefen.CalveLor.FFAdminTool
{
	/// <summary>
	/// The Process Manager user accounts page.
	/// </summary>
	public class UserPage : UserControl
	{
		public UserPage(FFUser currentUser)
		{
		}
	}

	/// <summary>
	/// The XDL user accounts page.
	/// </summary>
	public class XdlUser : UserControl
	{
		public XdlUser(FFAT ffat)
		{
		}
	}
}
