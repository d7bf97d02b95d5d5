using System.Runtime.Serialization;

namespace Enterprise.Common.Logging.Reactive
{
    /// <summary>
    /// A data contract that carries one parameter.
    /// </summary>
    [DataContract]
    public class ParametrizedContract
    {
        public ParametrizedContract(object parameter)
        {
            Parameter = parameter;
        }

        protected ParametrizedContract()
        {
        }

        [DataMember]
        public object Parameter { get; private set; }
    }
}
