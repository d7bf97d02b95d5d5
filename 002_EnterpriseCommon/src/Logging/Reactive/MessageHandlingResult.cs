/*
 * Data contract for a message handling result that carries an optional parameter through
 * ParametrizedContract.
 */
using System.Runtime.Serialization;
using Enterprise.Common.Aspects.Attributes;

namespace Enterprise.Common.Logging.Reactive
{
    [NullIsOkForMembers]
    [DataContract]
    public class MessageHandlingResult : ParametrizedContract
    {
        public MessageHandlingResult(object parameter)
            : base(parameter)
        {
        }

        private MessageHandlingResult()
        {
        }

        /// <summary>
        /// In this code the private parameterless constructor serves only this one shared Empty
        /// instance.
        /// </summary>
        public static readonly MessageHandlingResult Empty = new MessageHandlingResult();
    }
}
