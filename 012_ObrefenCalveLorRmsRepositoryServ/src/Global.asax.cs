using System;
using System.ComponentModel;
using System.Threading;
using System.Web;
using System.Web.SessionState;

namespace Obrefen.CalveLor.Rms.RepositoryService
{
	/// <summary>
	/// Summary description for Global.
	/// </summary>
	public class Global : System.Web.HttpApplication
	{
		#region Component Designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#endregion

		#region Public Methods

		/// <summary>
		/// Constructor.
		/// </summary>
		public Global ()
		{
			InitializeComponent ();

		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Occurs when the server hosting the application starts.
		/// </summary>
		/// <param name="sender">The reference to this instance.</param>
		/// <param name="e">The arguments associated with the event.</param>
		private void Application_Start (object sender, System.EventArgs e)
		{
            // Each startup step has its own try so a failure in one does not stop the later ones;
            // tracing failures are ignored.
            try
            {
                obrefen.dgpcmncs.core.diagnostics.CommonLogger.TraceEntry();
            }
            catch
            {
            }

            // Create our event logger.

            try
            {
                Utils.InitializeEventLog();
            }
            catch (Exception )
            {
                // Only the fact of failure is recorded here, not the exception itself.
                obrefen.dgpcmncs.core.diagnostics.CommonLogger.LogError("Failed to initialize event log.");
            }

            // Start our cleanup thread.

            try
            {
                // IsBackground keeps its default, so this is a foreground thread. It is started
                // once per application start.
                ThreadStart cleanupThread = new ThreadStart(RepositoryServiceHelper.CleanupFilesFromTempDirectory);
                Thread mythread = new Thread(cleanupThread);
                mythread.Start();
            }
            catch(Exception ex)
            {
                obrefen.dgpcmncs.core.diagnostics.CommonLogger.LogError("Failed to start the cleanup thread.");
                // None of these catches rethrow, so startup carries on and the success message
                // below is still logged after a failed event log or cleanup setup.
                Utils.LogException(ex);
            }

            // Done.

            try
            {
                Utils.LogInformation( String.Format("Repository Service successfully started {0} ({1}).", 
                    obrefen.dgpcmncs.core.tools.Config.GetInstallVersionString(),
                    obrefen.dgpcmncs.core.tools.Config.GetDgpVersionString()
                    ));

                obrefen.dgpcmncs.core.diagnostics.CommonLogger.TraceExit();
            }
            catch
            {
            }
		}

		/// <summary>
		/// Occurs when the session state is started.
		/// </summary>
		/// <param name="sender">The reference to this instance.</param>
		/// <param name="e">The arguments associated with the event.</param>
		private void Session_Start (object sender, System.EventArgs e)
		{
            try
            {
                obrefen.dgpcmncs.core.diagnostics.CommonLogger.TraceEntry();

                // This fixed key holds the per-session state, and transfers share the same session
                // under GUID keys. Exceptions are swallowed, so a session can start without this
                // entry.
                Session["RepositoryServiceSession"] = new RepositoryServiceSession();

                obrefen.dgpcmncs.core.diagnostics.CommonLogger.TraceExit();
            }
            catch
            {
            }
		}

		/// <summary>
		/// Fires at the beginning of each request.
		/// </summary>
		/// <param name="sender">The reference to this instance.</param>
		/// <param name="e">The arguments associated with the event.</param>
		private void Application_BeginRequest (object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Fires when the application ends processing.
		/// </summary>
		/// <param name="sender">The reference to this instance.</param>
		/// <param name="e">The arguments associated with the event.</param>
		private void Application_EndRequest (object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Fires when the authz ID is determined.
		/// </summary>
		/// <param name="sender">The reference to this instance.</param>
		/// <param name="e">The arguments associated with the event.</param>
		private void Application_AuthenticateRequest (object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Fires when an unhandled exception is encountered in the application.
		/// </summary>
		/// <param name="sender">The reference to this instance.</param>
		/// <param name="e">The arguments associated with the event.</param>
		private void Application_Error (object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Fires when a session is terminated.
		/// </summary>
		/// <param name="sender">The reference to this instance.</param>
		/// <param name="e">The arguments associated with the event.</param>
		private void Session_End (object sender, System.EventArgs e)
		{
		}

        /// <summary>
        /// Fires when the application is shut down.
        /// </summary>
        /// <param name="sender">The reference to this instance.</param>
        /// <param name="e">The arguments associated with the event.</param>
		private void Application_End (object sender, System.EventArgs e)
		{
		}

		#endregion

		#region Implementation

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent ()
		{
			this.components = new System.ComponentModel.Container ();
		}

		#endregion

	}
}
