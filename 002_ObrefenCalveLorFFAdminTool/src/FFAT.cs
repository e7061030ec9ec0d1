/*
 * A Windows Forms administration window that first runs an optional login, then builds a side
 * navigation list of tab pages chosen from the user's permissions and the installed configuration.
 * Main asks whether a process-manager configuration is present, logs in only in that case, and
 * passes the resulting user (or null) to the constructor. The constructor runs the designer setup,
 * shows the splash screen, loads the string resources and then calls LoadTabPages. LoadTabPages
 * creates the TabGuide, links it to the designer's tabControl, loads the icon list and calls the
 * Initialize*Page methods with a running list index. Each of those methods adds one TabPage under
 * that index, and on failure shows a message box and returns false.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.DirectoryServices;
using System.Resources;
using System.Reflection;
using System.Runtime.InteropServices;

using Obrefen.CalveLor.Logging;
using Obrefen.CalveLor.UserManagement;
using Obrefen.CalveLor.Security;
using Obrefen.CalveLor.SharedClientUI;

namespace Obrefen.CalveLor.FFAdminTool
{
public class FFAT : System.Windows.Forms.Form
{
	// The current user object
	private FFUser _currentUser = null;

   private System.Windows.Forms.MainMenu mainMenu;
   /// <summary>
   /// Created in LoadTabPages rather than in InitializeComponent, so it is null until the
   /// constructor reaches LoadTabPages.
   /// </summary>
   private Obrefen.CalveLor.FFAdminTool.TabGuide tabGuide;
   private System.Windows.Forms.TabControl tabControl;
   private System.Windows.Forms.TabPage RepositoryConnectionsTabPage;
   private System.Windows.Forms.TabPage RepositoryAuthenticationServerTabPage;
   private System.Windows.Forms.TabPage BackupTabPage;
   private System.Windows.Forms.TabPage RestoreTabPage;
   private System.Windows.Forms.TabPage userTabPage;
   private System.Windows.Forms.TabPage XDLuserTabPage;
   private System.Windows.Forms.TabPage ConvTabPage;
   /// <summary>
   /// Created in the constructor after InitializeComponent. The users, XDL users and conversion
   /// settings tab titles and the navigation item labels are looked up here by key.
   /// </summary>
   public System.Resources.ResourceManager myResources;
   /// <summary>
   /// Assigned in Main, and only when no other instance is already shown.
   /// </summary>
   private static LoginUtility m_LoginUtility;
	/// <summary>
	/// Set only by InitializeRepositoryConnectionsTabPage and exposed through reposConnPage. It
	/// stays null when the RMS group is not built.
	/// </summary>
	private RepositoryConnectionsPage repositoryConnectionsPage;
   private System.Windows.Forms.MenuItem menuItemFile;
   private System.Windows.Forms.MenuItem menuItemFileExit;
   private System.Windows.Forms.MenuItem menuItemHelp;
   private System.Windows.Forms.MenuItem menuItemHelpTopics;
   private System.Windows.Forms.Button globalCloseButton;
   private System.Windows.Forms.HelpProvider helpProvider1;
	private System.Windows.Forms.MenuItem menuItemHelpAbout;
   private System.ComponentModel.IContainer components;
    private static readonly CommonLogger2 _logger = new CommonLogger2(typeof(FFAT));

   /// <summary>
   /// Entry point in a native DLL. With CharSet.Auto, the caption is marshalled as a Unicode string
   /// on NT-based Windows.
   /// </summary>
   [DllImport("DGPcmnUI.dll", CharSet=CharSet.Auto)]
   public static extern void ShowDGPAboutDialog(IntPtr hWnd, string caption);

   [DllImport("DGPcmnUI.dll", CharSet=CharSet.Auto)]
   public static extern void ShowDGPSplashScreen(string caption);

   //
   // Constructor
   //
   public FFAT(FFUser currentUser)
   {
      // Stored before LoadTabPages runs, because LoadTabPages reads it to pick which tabs to show.
      _currentUser = currentUser;

      //
      //Required for Windows Form Designer support
      //
      InitializeComponent();

      // Display the DGP splash screen for this dialog
      ShowDGPSplashScreen(this.Text);

      // Must come before LoadTabPages, since every tab title and list item label there is fetched
      // with GetString from this manager.
      myResources = new System.Resources.ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());

      LoadTabPages();
   }


   /// <summary>
   /// Adds the Repository connections tab to the double-navigational tab bar
   /// </summary>
   /// <returns>bool if the initialization succeeded</returns>
   protected bool InitializeRepositoryConnectionsTabPage(int index)
   {
      // The index is the position of a navigation list item. Several tab pages can be registered
      // under the same index, as the authentication server page is under the RMS item.
      bool initializeSuccess = true;

      //
      // Initialize the Repository Connections tab page
      //
      try
      {
         this.RepositoryConnectionsTabPage = new System.Windows.Forms.TabPage(Obrefen.CalveLor.FFAdminTool.Constants.repositoryConnectionsTabPage);
         // Kept in a field rather than added anonymously, so that reposConnPage and okButton_Click
         // can reach this page later.
         this.repositoryConnectionsPage = new Obrefen.CalveLor.FFAdminTool.RepositoryConnectionsPage(this);
         this.RepositoryConnectionsTabPage.Controls.Add(this.repositoryConnectionsPage);
         this.tabGuide.AddTabPage(this.RepositoryConnectionsTabPage, index);
      }
      catch
      {
         // Any exception from building the page is swallowed here. The caller sees only false, and
         // the TabPage field may already have been assigned.
         initializeSuccess = false;
         System.Windows.Forms.MessageBox.Show(Obrefen.CalveLor.FFAdminTool.Constants.failedToLoadRepositoryConnections);
      }
      return initializeSuccess;
   }

   /// <summary>
   /// Adds the authentication server tab to the double-navigational tab bar
   /// </summary>
   /// <returns>bool if the initialization succeeded</returns>
   protected bool InitializeRepositoryAuthenticationServerTabPage(int index)
   {
      bool initializeSuccess = true;

      //
      // Initialize the authentication server tab page
      //
      try
      {
         this.RepositoryAuthenticationServerTabPage = new System.Windows.Forms.TabPage(Obrefen.CalveLor.FFAdminTool.Constants.repositoryAuthenticationServerTabPage);
         // The page gets the form itself, as the connections page does. LoadTabPages registers it
         // under the same index as the connections tab.
         this.RepositoryAuthenticationServerTabPage.Controls.Add(new Obrefen.CalveLor.FFAdminTool.RepositoryAuthenticationServerPage(this));
         this.tabGuide.AddTabPage(this.RepositoryAuthenticationServerTabPage, index);
      }
      catch
      {
         initializeSuccess = false;
         System.Windows.Forms.MessageBox.Show(Obrefen.CalveLor.FFAdminTool.Constants.failedToLoadAuthenticationServer);
      }
      return initializeSuccess;
   }
/// <summary>
   /// Adds the backup tab to the double-navigational tab bar
   /// </summary>
   /// <returns>bool if the initialization succeeded</returns>
   protected bool InitializeBackupTabPage(int index)
   {
      bool initializeSuccess = true;

      //
      // Initialize the backup tab page
      //
      try
      {
         this.BackupTabPage = new System.Windows.Forms.TabPage(Obrefen.CalveLor.FFAdminTool.Constants.backupTabPage);
         // Unlike most other pages, the backup page takes no reference to the form.
         this.BackupTabPage.Controls.Add(new Obrefen.CalveLor.FFAdminTool.BackupPage());
         this.tabGuide.AddTabPage(this.BackupTabPage, index);
      }
      catch
      {
         initializeSuccess = false;
         System.Windows.Forms.MessageBox.Show(Obrefen.CalveLor.FFAdminTool.Constants.failedToLoadBackup);
      }
      return initializeSuccess;
   }
   /// <summary>
   /// Adds the restore tab to the double-navigational tab bar
   /// </summary>
   /// <returns>bool if the initialization succeeded</returns>
   protected bool InitializeRestoreTabPage(int index)
   {
      bool initializeSuccess = true;

      //
      // Initialize the restore tab page
      //
      try
      {
         this.RestoreTabPage = new System.Windows.Forms.TabPage(Obrefen.CalveLor.FFAdminTool.Constants.restoreTabPage);
         this.RestoreTabPage.Controls.Add(new Obrefen.CalveLor.FFAdminTool.RestorePage());
         this.tabGuide.AddTabPage(this.RestoreTabPage, index);
      }
      catch
      {
         initializeSuccess = false;
         System.Windows.Forms.MessageBox.Show(Obrefen.CalveLor.FFAdminTool.Constants.failedToLoadRestore);
      }
      return initializeSuccess;
   }
/// <summary>
   /// Adds the users (XSA) tab to the double-navigational tab bar
   /// </summary>
   /// <returns>bool if the initialization succeeded</returns>
   protected bool InitializeUserTabPage(int index)
   {
      // Logs the list index on entry, and the success flag on exit at the end of the method.
      _logger.TraceEntry("InitializeUserTabPage", "index: {0}", index);
      bool initializeSuccess = true;
      //
      // Initialize the users tab page
      //
      try
      {
         this.userTabPage = new System.Windows.Forms.TabPage(this.myResources.GetString("idsUsers"));
         // This page is given the logged-in user instead of the form. The user is null when no
         // login took place.
         this.userTabPage.Controls.Add(new Obrefen.CalveLor.FFAdminTool.UserPage(_currentUser));
         this.tabGuide.AddTabPage(this.userTabPage, index);
      }
      catch (Exception ex)
      {
         _logger.LogException("InitializeUserTabPage", ex, "Could not load user's page");
         initializeSuccess = false;
         System.Windows.Forms.MessageBox.Show(Obrefen.CalveLor.FFAdminTool.Constants.failedToLoadUsersPage);
      }
      _logger.TraceExit("InitializeUserTabPage", initializeSuccess);
      return initializeSuccess;
   }
   /// <summary>
   /// Adds the XDL users tab to the double-navigational tab bar
   /// </summary>
   /// <returns>bool if the initialization succeeded</returns>
   protected bool InitializeXDLUserTabPage(int index)
   {
      _logger.TraceEntry("InitializeXDLUserTabPage", "index: {0}", index);
      bool initializeSuccess = true;
      //
      // Initialize the XDL users tab page
      //
      try
      {
         this.XDLuserTabPage = new System.Windows.Forms.TabPage(this.myResources.GetString("idsXDLUsers"));
         // XdlUser gets the form. Its failure path reuses the users page message.
         this.XDLuserTabPage.Controls.Add(new Obrefen.CalveLor.FFAdminTool.XdlUser(this));
         this.tabGuide.AddTabPage(this.XDLuserTabPage, index);
      }
      catch (Exception ex)
      {
         _logger.LogException("InitializeXDLUserTabPage", ex, "Could not load XDL user's page");
         initializeSuccess = false;
         System.Windows.Forms.MessageBox.Show(Obrefen.CalveLor.FFAdminTool.Constants.failedToLoadUsersPage);
      }
      _logger.TraceExit("InitializeXDLUserTabPage", initializeSuccess);
      return initializeSuccess;
   }
   /// <summary>
   /// Adds the Conversion Settings tab to the double-navigational tab bar
   /// </summary>
   /// <returns>bool if the initialization succeeded</returns>
   protected bool InitializeConversionSettingsPage(int index)
   {
      bool initializeSuccess = true;

      //
      // Initialize the Conversion Settings tab page
      //
      try
      {
         // The tab title comes from the same resource key that LoadTabPages uses for the
         // conversion settings list item.
         this.ConvTabPage = new System.Windows.Forms.TabPage(this.myResources.GetString("idsConvSettings"));
         this.ConvTabPage.Controls.Add(new Obrefen.CalveLor.FFAdminTool.ConversionSettings(this));
         this.tabGuide.AddTabPage(this.ConvTabPage, index);
      }
      catch
      {
         initializeSuccess = false;
         System.Windows.Forms.MessageBox.Show(Obrefen.CalveLor.FFAdminTool.Constants.failedToLoadConversionSettings);
      }
      return initializeSuccess;
   }

   protected void LoadTabPages()
   {
      // Create the navigational tab bar
      try
      {
         // If any step in this block throws, the method returns early and the form opens with no
         // navigation list and no message.
         this.tabGuide = new Obrefen.CalveLor.FFAdminTool.TabGuide();

         //
         // tabGuide
         //
         this.tabGuide.Font = new System.Drawing.Font("Tahoma", 8.25f);
         this.tabGuide.Location = new System.Drawing.Point(0, 0);
         this.tabGuide.Name = "tabGuide";
         // No item is selected while the list is being filled. The end of LoadTabPages selects
         // item 0.
         this.tabGuide.SelectedIndex = -1;
         this.tabGuide.Size = new System.Drawing.Size(116, 464);
         this.tabGuide.TabIndex = 0;

         //
         // FFAT
         //
         this.Controls.Add(this.tabGuide);

         // Set the reference to the tab control
         this.tabGuide.SetTabControl(this.tabControl);
      }
      catch
      {
         return;
      }

      // These defaults only matter when _currentUser is null, and that case takes the first branch
      // regardless.
      bool isAdmin = true;
      bool canBackupAndRestore = false;
      bool canAdminXSA = false;

      // check current user permissions
      if( _currentUser != null )
      {
         // Check for administrator permission
         isAdmin = _currentUser.HasPermission( Permission.AdministerRms );
         _logger.LogDebug("LoadTabPages", "{0} {1} {2}", _currentUser.Id, (isAdmin ? "can" : "cannot"), Permission.AdministerRms.Name);
         canBackupAndRestore = _currentUser.HasPermission( Permission.BackupAndRestoreProcessManager );
         _logger.LogDebug("LoadTabPages", "{0} {1} {2}", _currentUser.Id, (canBackupAndRestore ? "can" : "cannot"), Permission.BackupAndRestoreProcessManager.Name);
         canAdminXSA = _currentUser.HasPermission( Permission.AdministerProcessManagerUsers );
         _logger.LogDebug("LoadTabPages", "{0} {1} {2}", _currentUser.Id, (canAdminXSA ? "can" : "cannot"), Permission.AdministerProcessManagerUsers.Name);
      }

      // if the user is administrator or has no login (that responsability will give the bottom of the
      // application), only the connections tab and the Conversion settings will be displayed
      if( _currentUser == null || ( isAdmin && ( canBackupAndRestore == false && canAdminXSA == false ) ) )
      {
         // Init the tab guide icons
         try
         {
            // The third AddListItem argument below picks an image by its order here: 0 is the RMS
            // icon and 1 is the conversion settings icon.
            ImageList imageList = new ImageList();

            imageList.ImageSize = new Size( 36, 36 );
            imageList.TransparentColor = System.Drawing.Color.Magenta;

            Assembly assembly = Assembly.GetAssembly(typeof(FFAT));
            imageList.Images.Add(new Bitmap(assembly.GetManifestResourceStream("FFAdminTool.rms.bmp")));
            imageList.Images.Add(new Bitmap(assembly.GetManifestResourceStream("FFAdminTool.ConvSettings.bmp")));

            this.tabGuide.SetImageList(imageList);
         }
         catch
         {
            // A missing bitmap resource ends the method here, so the first item is never selected.
            return;
         }

         // In this branch, index goes up after the RMS item is added even if its page fails.
         // Conversion settings therefore lands at 1 when RMS is enabled and at 0 otherwise.
         int index = 0;
         if(FFAdminToolCommon.IsRMSEnabled() && this.tabGuide.AddListItem(this.myResources.GetString("idsRMS"), index, 0) == true)
         {
            InitializeRepositoryConnectionsTabPage(index);

            // Shares index with the connections page, so both tabs appear under the single RMS
            // list item.
            if(FFAdminToolCommon.IsProcManConfiguration())
            {
               InitializeRepositoryAuthenticationServerTabPage(index);
            }
            index++;
         }
         // Conversion settings is left out entirely in the RMS standalone configuration.
         if (FFAdminToolCommon.IsRMSStandaloneConfiguration() == false && this.tabGuide.AddListItem(this.myResources.GetString("idsConvSettings"), index, 1) == true)
         {
            if(InitializeConversionSettingsPage(index))
            {
               index++;
            }
         }
      }
      // if the user is administrator AND has backup/restore and XSA permissions, all viewers will be
      // displayed
      else if( isAdmin == true && ( canBackupAndRestore != false && canAdminXSA != false ) )
      {
         _logger.LogDebug("LoadTabPages", "Loading all tab pages");
         // Init the tab guide icons
         try
         {
            // In the standalone configuration only the RMS icon is loaded. The conversion, process
            // manager and users items that would use images 1 to 3 are skipped there as well.
            ImageList imageList = new ImageList();

            imageList.ImageSize = new Size( 36, 36 );
            imageList.TransparentColor = System.Drawing.Color.Magenta;

            Assembly assembly = Assembly.GetAssembly(typeof(FFAT));
            imageList.Images.Add(new Bitmap(assembly.GetManifestResourceStream("FFAdminTool.rms.bmp")));
            if (FFAdminToolCommon.IsRMSStandaloneConfiguration() == false)
            {
               imageList.Images.Add(new Bitmap(assembly.GetManifestResourceStream("FFAdminTool.ConvSettings.bmp")));
               imageList.Images.Add(new Bitmap(assembly.GetManifestResourceStream("FFAdminTool.pm.bmp")));
               imageList.Images.Add(new Bitmap(assembly.GetManifestResourceStream("FFAdminTool.users.bmp")));
            }

            this.tabGuide.SetImageList(imageList);
         }
         catch
         {
            return;
         }

         // index2 is the list position of the group being built. index advances once a group has
         // at least one working page. Trace: the connections page fails and the authentication
         // server page is added at 0. index still equals index2 (0), so it becomes 1. Had
         // connections succeeded, index would already be 1 and the check prevents a second
         // increment.
         int index = 0;
         int index2 = index;

         // FIRST OPTION
         if(FFAdminToolCommon.IsRMSEnabled())
         {
            // RMS
            if(this.tabGuide.AddListItem(this.myResources.GetString("idsRMS"), index2, 0) == true)
            {
               if(InitializeRepositoryConnectionsTabPage(index2))
               {
                  index++;
               }
               // RMS authentication server
               if(FFAdminToolCommon.IsProcManConfiguration())
               {
                  // The result is ignored, so in a process-manager configuration index advances
                  // for this group even if the authentication server page failed.
                  InitializeRepositoryAuthenticationServerTabPage(index2);
                  if(index == index2)
                  {
                     index++;
                  }
               }
            }
            // The next group starts at index. If the RMS group produced no page, the next group
            // reuses that position.
            index2 = index;
         }
         if(FFAdminToolCommon.IsRMSStandaloneConfiguration() == false)
         {
            // Conversion Settings
            if(this.tabGuide.AddListItem(this.myResources.GetString("idsConvSettings"), index, 1) == true)
            {
               if(InitializeConversionSettingsPage(index))
               {
                  index++;
               }
            }
            index2 = index;

            // SECOND OPTION
            // Process manager
            if(this.tabGuide.AddListItem(this.myResources.GetString("idsProcessManager"), index2, 2) == true)
            {
               // Backup
               if (InitializeBackupTabPage(index2))
               {
                  index++;
               }

               // Restore
               if (InitializeRestoreTabPage(index2))
               {
                  if(index == index2)
                  {
                     index++;
                  }
               }
            }
            // Moves the users group to the next free position.
            index2 = index;

            // THIRD OPTION
            // Users (XSA)
            if(this.tabGuide.AddListItem(this.myResources.GetString("idsUserAccounts"), index2, 3) == true)
            {
               // Both user pages share index2. Their results are ignored and index is not
               // advanced, because no group follows.
               InitializeUserTabPage(index2);
               InitializeXDLUserTabPage(index2);
            }
         }
      }
      else
      {
         // Nothing is added in this case; the only trace is this log entry.
         _logger.LogError("LoadTabPages", "Tab pages could not be loaded (check the Security configuration)");
      }

      // Select first tab item
      this.tabGuide.SelectedIndex = 0;
      _logger.TraceExit("LoadTabPages");
   }

   /// <summary>
   /// Clean up any resources being used.
   /// </summary>
   protected override void Dispose(bool disposing)
   {
      // Use default form handling as well
      if(disposing && components != null)
      {
         // The components container holds the main menu. The tabGuide and the pages are child
         // controls and are released by base.Dispose.
         components.Dispose();
      }
      base.Dispose(disposing);
   }

   #region Windows Form Designer generated code

   /// <summary>
   /// Required method for Designer support - do not modify
   /// the contents of this method with the code editor.
   /// </summary>
   private void InitializeComponent()
   {
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FFAT));
		this.mainMenu = new System.Windows.Forms.MainMenu(this.components);
		this.menuItemFile = new System.Windows.Forms.MenuItem();
		this.menuItemFileExit = new System.Windows.Forms.MenuItem();
		this.menuItemHelp = new System.Windows.Forms.MenuItem();
		this.menuItemHelpTopics = new System.Windows.Forms.MenuItem();
		this.menuItemHelpAbout = new System.Windows.Forms.MenuItem();
		this.tabControl = new System.Windows.Forms.TabControl();
		this.globalCloseButton = new System.Windows.Forms.Button();
		this.helpProvider1 = new System.Windows.Forms.HelpProvider();
      this.SuspendLayout();
		// 
		// mainMenu
		// 
		this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				 this.menuItemFile,
																				 this.menuItemHelp});
		// 
		// menuItemFile
		// 
		this.menuItemFile.Index = 0;
		this.menuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                     this.menuItemFileExit});
		resources.ApplyResources(this.menuItemFile, "menuItemFile");
		// 
		// menuItemFileExit
		// 
		this.menuItemFileExit.Index = 0;
		resources.ApplyResources(this.menuItemFileExit, "menuItemFileExit");
		this.menuItemFileExit.Click += new System.EventHandler(this.menuItemFileExit_Click);
		// 
		// menuItemHelp
		// 
		this.menuItemHelp.Index = 1;
		this.menuItemHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                     this.menuItemHelpTopics,
                                                                                     this.menuItemHelpAbout});
		resources.ApplyResources(this.menuItemHelp, "menuItemHelp");
		// 
		// menuItemHelpTopics
		// 
		this.menuItemHelpTopics.Index = 0;
		resources.ApplyResources(this.menuItemHelpTopics, "menuItemHelpTopics");
		this.menuItemHelpTopics.Click += new System.EventHandler(this.menuItemHelpTopics_Click);
		// 
		// menuItemHelpAbout
		// 
		this.menuItemHelpAbout.Index = 1;
		resources.ApplyResources(this.menuItemHelpAbout, "menuItemHelpAbout");
		this.menuItemHelpAbout.Click += new System.EventHandler(this.menuItemHelpAbout_Click);
		// 
		// tabControl
		// 
		resources.ApplyResources(this.tabControl, "tabControl");
		this.tabControl.Name = "tabControl";
		this.tabControl.SelectedIndex = 0;
		this.helpProvider1.SetShowHelp(this.tabControl, ((bool)(resources.GetObject("tabControl.ShowHelp"))));
		// 
		// globalCloseButton
		// 
		this.helpProvider1.SetHelpKeyword(this.globalCloseButton, resources.GetString("globalCloseButton.HelpKeyword"));
		this.helpProvider1.SetHelpNavigator(this.globalCloseButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("globalCloseButton.HelpNavigator"))));
		resources.ApplyResources(this.globalCloseButton, "globalCloseButton");
		this.globalCloseButton.Name = "globalCloseButton";
		this.helpProvider1.SetShowHelp(this.globalCloseButton, ((bool)(resources.GetObject("globalCloseButton.ShowHelp"))));
		this.globalCloseButton.Click += new System.EventHandler(this.globalCloseButton_Click);
		// 
		// helpProvider1
		// 
      resources.ApplyResources(this.helpProvider1, "helpProvider1");
		// 
		// FFAT
		// 
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.globalCloseButton);
      this.Controls.Add(this.tabControl);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.Menu = this.mainMenu;
		this.Name = "FFAT";
		this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
		this.Load += new System.EventHandler(this.FFAT_Load);
      this.ResumeLayout(false);
   }
   #endregion

   private void globalCloseButton_Click(object sender, System.EventArgs e)
   {
      // Close raises the usual closing events; the File > Exit menu item does the same.
      this.Close();
   }

	/// <summary>
	/// The main entry point for the application.
	/// </summary>
	[STAThread]
	static void Main()
	{
       _logger.TraceEntry("Main");
       try
       {
           // Read before the single-instance check, and used both to decide on a login and to
           // fetch the user.
           bool pmConfiguration = LoginUtility.IsProcessManagerConfiguration();
           // When this returns true, Main does nothing further and no window is created.
           if (!SingleApp.ShowRunningInstance())
           {
               m_LoginUtility = new LoginUtility();
               // Short-circuit: Login is called only in a process-manager configuration, and the
               // form opens only if it returns true.
               if (pmConfiguration == false || m_LoginUtility.Login(eAppExe.FFAT))
               {
                   FFUser user = null;
                   // Check for PM login
                   if (pmConfiguration)
                   {
                       _logger.LogDebug("Main", "A login operation was required");
                       // In the other configuration the user stays null, and LoadTabPages then
                       // shows only RMS and conversion settings.
                       user = m_LoginUtility.CurrentUser;
                   }
                   else
                   {
                       _logger.LogDebug("Main", "No login was required");
                   }
                   // Checked a second time after the login step. If it now returns true, the form
                   // is not created.
                   if (!SingleApp.ShowRunningInstance())
                   {
                       FFAT ffAdminTool = new FFAT(user);

                       Application.Run(ffAdminTool);
                   }
               }
           }
       }
       catch (Exception ex)
       {
           // The exception is logged and rethrown unchanged. TraceExit runs only on the normal
           // path.
           _logger.LogException("Main", ex);
           throw;
       }
       _logger.TraceExit("Main");
	}

   private void okButton_Click(object sender, System.EventArgs e)
   {
      // repositoryConnectionsPage is set only by InitializeRepositoryConnectionsTabPage. After
      // applying changes, the form is disposed directly instead of being closed.
      repositoryConnectionsPage.ApplyChanges();
      this.Dispose();
   }

   private void menuItemFileExit_Click(object sender, System.EventArgs e)
   {
      this.Close();
   }

   private void menuItemHelpTopics_Click(object sender, System.EventArgs e)
   {
      // The compiled help file is looked up in the application's startup folder.
      Help.ShowHelp(this, Application.StartupPath + "\\CalveLorAdministrationTool.chm");
   }

   private void menuItemHelpAbout_Click(object sender, System.EventArgs e)
   {
   // The form handle is passed as the owner window of the native About dialog.
   ShowDGPAboutDialog(this.Handle, this.Text);
   }

   private void FFAT_Load(object sender, System.EventArgs e)
   {
      // The help file name loaded from the form's resources is turned into a full path under the
      // startup folder.
      this.helpProvider1.HelpNamespace = Application.StartupPath + "\\" + this.helpProvider1.HelpNamespace;

      // Display this form
      Activate();
   }

   // This property is accessed by all tab pages
   // Get reference to repository connections tab page
   public Obrefen.CalveLor.FFAdminTool.RepositoryConnectionsPage reposConnPage { get { return (this.repositoryConnectionsPage); } }
}
}
