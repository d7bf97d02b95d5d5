namespace Enterprise.Configuration.Validation
{
    /// <summary>
    /// Checks an object and tells what is wrong with it.
    /// </summary>
    public interface IValidator<in T>
    {
        ValidationResult Validate(T value);
    }
}
