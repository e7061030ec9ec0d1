/*
 * Provides a list-based navigator that makes a host TabControl show only the tab pages grouped
 * under the selected list item. AddListItem gives each item an ArrayList in its Tag, and
 * AddTabPage appends pages to that list. When the selection changes, every grouped page is removed
 * from the tab control and the selected item's pages are added in the order they were associated.
 * SetTabControl must be called before the first selection, and an item must exist before pages are
 * added to it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Text;
using System.Windows.Forms;

namespace Obrefen.CalveLor.FFAdminTool
{
	/// <summary>
	/// Summary description for TabGuide.
	/// </summary>
	public class TabGuide : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.Windows.Forms.ListView		listView;
		private System.ComponentModel.Container		components;
		private System.Windows.Forms.HelpProvider	helpProvider1;
		/// <summary>
		/// Host whose TabPages are swapped; it is dereferenced on every selection change, so it
		/// must be set beforehand.
		/// </summary>
		private System.Windows.Forms.TabControl		tabControl;

		/// <summary>
		/// With MultiSelect off at most one item is selected; the getter returns -1 when none is.
		/// Setting a valid index raises SelectedIndexChanged and so swaps the pages; an
		/// out-of-range index is silently ignored.
		/// </summary>
		public int SelectedIndex
		{
			get
			{
				if ( listView.SelectedItems.Count > 0 )
				{
					return(listView.SelectedIndices[0]);
				}
				return(-1);
			}
			set
			{
				try
				{
					listView.Items[value].Selected = true;
				}
				catch
				{
				} // Ignore error if out of range index
			}
		}

		/// <summary>
		/// Index whose pages are shown; -1 until the first swap, so the first selection always
		/// swaps.
		/// </summary>
		private int				lastSelectedIndex = -1;

		public TabGuide()
		{
			InitializeComponent();

			// Add a single column to the listview with text of ""
			listView.Columns.Add("", Width, HorizontalAlignment.Center);
		}

		public void SetImageList(ImageList imageList)
		{
			listView.LargeImageList = imageList;
		}

		public void SetTabControl(TabControl tabControl)
		{
			this.tabControl = tabControl;
		}

		/// <summary>
		/// Returns false instead of throwing when Insert fails, e.g. an index greater than the item
		/// count. The capacity of 5 only presizes the list; it can grow.
		/// </summary>
		public bool AddListItem(string text, int index, int imageIndex)
		{
			bool result = true;
			try
			{
				ListViewItem item = new ListViewItem(new string[]{text}, imageIndex);
				listView.Items.Insert(index, item);
				// OnSelectedIndexChanged casts every item's Tag to ArrayList, so each item needs
				// this list.
				listView.Items[index].Tag = new ArrayList(5);
			}
			catch
			{
				result = false;
			}
			return(result);
		}

		public void AddTabPage(TabPage tabPage, int listItemIndex)
		{
			AssociateTabPageToListItem(tabPage, listItemIndex);
		}

		protected void AssociateTabPageToListItem(TabPage tabPage, int listItemIndex)
		{
			// Throws if the index has no item; the same page can be added more than once.
			ArrayList tabList = (ArrayList)(listView.Items[listItemIndex].Tag);
			tabList.Add(tabPage);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TabGuide));
			this.listView = new System.Windows.Forms.ListView();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.SuspendLayout();
			// 
			// listView
			// 
			this.listView.AccessibleDescription = resources.GetString("listView.AccessibleDescription");
			this.listView.AccessibleName = resources.GetString("listView.AccessibleName");
			this.listView.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("listView.Alignment")));
			this.listView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listView.Anchor")));
			this.listView.AutoArrange = false;
			this.listView.BackColor = System.Drawing.SystemColors.Window;
			this.listView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listView.BackgroundImage")));
			this.listView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listView.Dock")));
			this.listView.Enabled = ((bool)(resources.GetObject("listView.Enabled")));
			this.listView.Font = ((System.Drawing.Font)(resources.GetObject("listView.Font")));
			this.helpProvider1.SetHelpKeyword(this.listView, resources.GetString("listView.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.listView, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("listView.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.listView, resources.GetString("listView.HelpString"));
			this.listView.HideSelection = false;
			this.listView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listView.ImeMode")));
			this.listView.LabelWrap = ((bool)(resources.GetObject("listView.LabelWrap")));
			this.listView.Location = ((System.Drawing.Point)(resources.GetObject("listView.Location")));
			this.listView.MultiSelect = false;
			this.listView.Name = "listView";
			this.listView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listView.RightToLeft")));
			this.listView.Scrollable = false;
			this.helpProvider1.SetShowHelp(this.listView, ((bool)(resources.GetObject("listView.ShowHelp"))));
			this.listView.Size = ((System.Drawing.Size)(resources.GetObject("listView.Size")));
			this.listView.TabIndex = ((int)(resources.GetObject("listView.TabIndex")));
			this.listView.Text = resources.GetString("listView.Text");
			this.listView.Visible = ((bool)(resources.GetObject("listView.Visible")));
			this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
			// 
			// helpProvider1
			// 
			this.helpProvider1.HelpNamespace = resources.GetString("helpProvider1.HelpNamespace");
			// 
			// TabGuide
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.listView);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.helpProvider1.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this, resources.GetString("$this.HelpString"));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "TabGuide";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Load += new System.EventHandler(this.TabGuide_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void listView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			OnSelectedIndexChanged(e);
		}

		protected virtual void OnSelectedIndexChanged(EventArgs ea)
		{
			// A change that leaves nothing selected keeps the current pages shown.
			if ( listView.SelectedItems.Count > 0 )
			{
				int currentSelectedIndex = listView.SelectedIndices[0];
				if ( lastSelectedIndex == currentSelectedIndex )
				{
					// Already selected
					return;
				}

				// Remove all of the tab pages associated with other items in the listview
				foreach ( ListViewItem item in listView.Items )
				{
					// Pages are copied to an array before the tab control is changed.
					TabPage[] tabItems = (TabPage[])((ArrayList)item.Tag).ToArray(typeof(TabPage));
					foreach ( TabPage tp in tabItems )
					{
						tabControl.TabPages.Remove(tp);
					}
				}
				
				// Now add the tab pages associated with the selected item
				TabPage[] selectedItems = (TabPage[])((ArrayList)listView.Items[currentSelectedIndex].Tag).ToArray(typeof(TabPage));
				foreach ( TabPage tp in selectedItems )
				{
					tabControl.TabPages.Add(tp);
				}

				// Update the currently selected index and set focus back to the
				// listview so the user can use the keyboard to navigate.
				lastSelectedIndex = currentSelectedIndex;
				listView.Focus();
			}
	
		}

		private void TabGuide_Load(object sender, System.EventArgs e)
		{
			// Turns the resource help file name into a path under the application's startup
			// folder.
			helpProvider1.HelpNamespace = System.Windows.Forms.Application.StartupPath + "\\" + helpProvider1.HelpNamespace;
		}
		/// <summary>
		/// Moves the selection by one through SelectedIndex, so the pages swap as well. Down stops
		/// at the last item and Up at the first; with three items and index 2 selected, Down does
		/// nothing.
		/// </summary>
		protected virtual void listView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			int numberOfItems = listView.Items.Count;

			if(e.KeyCode == Keys.Down)
			{
				//move down one item from the currently selected item
				if (listView.SelectedIndices.Count > 0 )
				{
					int currentItem = listView.SelectedIndices[0];

					if(currentItem < numberOfItems - 1)
					{
						int newItem = currentItem + 1;
						if(newItem < numberOfItems)
						{
							SelectedIndex = newItem;
						}
					}
				}
			}

			if(e.KeyCode == Keys.Up)
			{
				if (listView.SelectedIndices.Count > 0)
				{
					int currentItem = listView.SelectedIndices[0];
					if(currentItem > 0)
					{
						SelectedIndex = currentItem - 1;
					}
				}
			}
		}
	}
}
