namespace PCN874ReportingAssistanceTool
{
	/// <summary>
	/// Tells the caller which tool the user picked, or None.
	/// </summary>
	public enum AssistanceToolDialogResult
	{
		ValidationTool,
		MergeTool,
		None
	}
}
