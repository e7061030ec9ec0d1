/*
 * Value holder for one workflow task: name, type, position, its step number, the steps that follow
 * on pass, fail or warning, and settings strings. The constructor is private, so outside code
 * fills the public fields of a default instance.
 */
namespace Obrefen.CalveLor.SharedClientAPI
{
	public struct XMLWFTaskData
	{
		public string taskName;
		public int taskType;
		public int xPos;
		public int yPos;
		public int stepNumber;
		public int nextStepPass;
		public int nextStepFail;
		public int nextStepWarn;
		public string taskSettings;
		public string displaySettings;
    
		private XMLWFTaskData(string name, int type, int xpos, int ypos, int stepNum,
							 int nxtPass, int nxtFail, int nxtWarn, string taskSettings, 
                             string dispSettings)
		{
			taskName = name;
			taskType = type;
			xPos = xpos;
			yPos = ypos;
			stepNumber = stepNum;
			nextStepPass = nxtPass;
			nextStepFail = nxtFail;
			nextStepWarn = nxtWarn;
			this.taskSettings = taskSettings;
			this.displaySettings = dispSettings;
		}
	}
}
