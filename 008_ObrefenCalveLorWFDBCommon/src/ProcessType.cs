namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for ProcessType.
	/// </summary>
	public enum ProcessType 
	{
		/// <summary>
		/// Values are implicit, so new types go at the end; inserting one would shift every stored
		/// number.
		/// </summary>
		Unknown,
		Conversion,
		Join,
		Preflight,
		ColorManage,
		Imposition,
		AutomatedEdit,
		Review,
		Notification,
		Print,
		Save,
		ExportJdfJob,
		ImpositionPreps,
		AutomaticImageEnhancement,
		LoopBack,
		ExternalProcess,
		Conditional,
		DynamicWorkflow,
		VarData,
		BatesNumbering,
		PageNumbering,
		Watermarks,
		RotatePages,
		FlipPages,
		Root,
		Folder,
		Condition,
		ConditionalBranch,
		Crop,
		Resize,
		// Color Split
		ColorSplit,
    
		// Color Merge
		ColorMerge,
    
		// Link for Source Modeler
		Link,
    
		// Sub-Workflow
		SubWorkflow,
    
		// DARRT Id 929739
		NormalizePDF,
    
		// DARRT Id 843360
		Barcodes,
    
		// DARRT Id 782879
		Pressmarks,
    
		// DARRT Id 866095
		Cover,
    
		// DARRT Id 875862
		InsertPages,

	}
}
