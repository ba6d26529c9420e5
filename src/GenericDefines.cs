namespace Agilent.SAFaultDetectives.TestLib
{
	/// <summary>
	/// Summary description for TestDefines.
	/// </summary>
	public enum ConstValue : int
	{
		// In limit struct, some of limits value may not existent: e.g. Not exited Lower Limit
		// by setting this value as either Upper Limit (or Lower Limit), then it will have no meaning to compare
		NA = 99999
	};

	/// <summary>
	/// Failures are negative and skip is zero, so the sign separates failure from non-failure.
	/// </summary>
	public enum Status : int
	{
		skip = 0, 
		pass = 1, 
		fail = -1, 
		failnodiag = -2, 
		abort = -3
	};

	/// <summary>
	/// The process stages whose limit sets TestUtils.GetProcessStageName names.
	/// </summary>
	public enum ProcessStage : int
	{
		TOEI = 0, 
		LFEI = 1, 
		TOEF = 2, 
		LFEF = 3, 
		QC = 4, 
		FIELD = 5
	};
}
