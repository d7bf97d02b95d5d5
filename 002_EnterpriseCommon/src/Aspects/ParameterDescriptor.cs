using System;

namespace Enterprise.Common.Aspects
{
    /// <summary>
    /// A parameter of a method, by its position in the argument list and its name.
    /// </summary>
    [Serializable]
    public sealed class ParameterDescriptor
    {
        public ParameterDescriptor(int index, string name)
        {
            Index = index;
            Name = name;
        }

        public int Index { get; }

        public string Name { get; }
    }
}
