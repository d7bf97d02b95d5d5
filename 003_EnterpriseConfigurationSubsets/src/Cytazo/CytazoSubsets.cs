namespace Enterprise.Configuration.Subsets.Cytazo
{
    // Interfaces that the SubsetDescriptionProvider catalogue names or its subsets use. Members are
    // declared when code in the build uses them.
    public interface ICytazoConnectionSettings
    {
        bool UseProxy { get; set; }
    }
}
