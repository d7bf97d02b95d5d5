namespace Configuration.SecurityForExchange.Diagnostics
{
	// Интерфейсы, которые называет каталог SubsetDescriptionProvider или используют его блоки
	// конфигурации. Члены объявляются, когда их использует код сборки.
	public interface IRenviliaDiagnosticsSubset
	{
		IModuleDiagnosticsSubset AntivirusScanner { get; set; }
		IModuleDiagnosticsSubset AttachmentFiltering { get; set; }
		IModuleDiagnosticsSubset AntispamScanner { get; set; }
		IModuleDiagnosticsSubset DlpScanner { get; set; }
		IModuleDiagnosticsSubset SqlServer { get; set; }
		IModuleDiagnosticsSubset DlpIncidentDatabase { get; set; }
		IModuleDiagnosticsSubset DlpLicense { get; set; }
	}
}
