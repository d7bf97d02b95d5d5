namespace Enterprise.Common.Patterns.ObjectsPooling
{
    /// <summary>
    /// The right to use an object of a pool for an action with a result of type <typeparamref name="TResult"/>.
    /// </summary>
    public interface IObjectAccessTicket<out TObject, TResult>
    {
    }
}
