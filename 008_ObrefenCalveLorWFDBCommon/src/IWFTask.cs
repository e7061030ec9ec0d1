/*
 * One workflow step with its process type and settings. It holds the step numbers to go to on
 * pass, fail or warn, a list of conditional branches, and x and y display positions.
 */
namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for IWFTask.
	/// </summary>
	public interface IWFTask
    {
		int id  {get;set;}
		
		string name  {get;set;}
		
		ProcessType processType  {get;set;}		
		
		int stepNumber  {get;set;}
		
		int nextStepPass  {get;set;}
		
		int nextStepFail  {get;set;}

		int nextStepWarn  {get;set;}

		CondBranch [] nextStepBranch  {get;set;}

		int workflowId  {get; set;}
    
		int xPosition  {get; set;}
    
		int yPosition  {get; set;}
    
		string taskSettings  {get; set;}
	
		string displaySettings  {get; set;}	
	}
}
