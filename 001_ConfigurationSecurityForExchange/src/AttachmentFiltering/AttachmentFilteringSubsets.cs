namespace Configuration.SecurityForExchange.AttachmentFiltering
{
	// Интерфейсы, которые называет каталог SubsetDescriptionProvider или используют его блоки
	// конфигурации. Члены объявляются, когда их использует код сборки.
	public interface IAttachmentFilteringSettings { }
	public interface IAttachmentFilteringExcludedFileMasksSettings { }
	public interface IAttachmentFilteringSenderWhiteListSettings { }
	public interface IAttachmentFilteringRecipientWhiteListSettings { }
	public interface IGroupExpandedAttachmentFilteringRecipientScanExclusions { }
	public interface IGroupExpandedAttachmentFilteringSenderScanExclusions { }
}
