namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for IWFService.
	/// </summary>
	public interface IWFService
	{
		/// <summary>
		/// Start, stop, pause and resume for a hosted service.
		/// </summary>
		void StartService();
		void StopService();
		void PauseService();
		void ResumeService();
		void SetDebug(bool isOn);
	}
}
