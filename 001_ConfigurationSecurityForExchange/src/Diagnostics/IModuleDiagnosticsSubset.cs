namespace Configuration.SecurityForExchange.Diagnostics
{
	/// <summary>
	/// The diagnostics of one module: whether it works correctly and, when not, why.
	/// </summary>
	public interface IModuleDiagnosticsSubset
	{
		bool IsModuleWorkingCorrectly { get; set; }

		string ErrorMessage { get; set; }
	}
}
