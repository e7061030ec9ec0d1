namespace Obrefen.CalveLor.SharedClientUI
{
	/// <summary>
	/// The list view of the shared client UI; the connections page uses it as a plain ListView.
	/// </summary>
	public class ListViewEx : System.Windows.Forms.ListView
	{
	}
}
