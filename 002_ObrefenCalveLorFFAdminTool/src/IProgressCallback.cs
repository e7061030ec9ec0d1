using System.Windows.Forms;

namespace Obrefen.CalveLor.FFAdminTool
{
	/// <summary>
	/// What a worker thread may call on a progress window (ProgressDialog implements it).
	/// </summary>
	public interface IProgressCallback
	{
		void Begin(int minimum, int maximum);
		void Begin();
		void SetRange(int minimum, int maximum);
		void SetText(string text);
		void SetCaption(string text);
		void DisableCancelButton();
		void Increment(int val);
		void StepTo(int val);
		/// <summary>
		/// True once the window is closing; the worker should stop.
		/// </summary>
		bool IsAborting { get; }
		void End();
		Form GetForm();
	}
}
