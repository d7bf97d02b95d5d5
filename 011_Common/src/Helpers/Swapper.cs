/*
 * Runs as a Spring object post-processor. After the object named ReplacementObjectName is
 * initialised, it writes that object into the TargetProperty property of Target through
 * reflection; every other object passes through unchanged.
 */
using System.Reflection;
using Enterprise.Common;
using Spring.Objects.Factory.Config;

namespace Common.Helpers
{
    public sealed class Swapper : IObjectPostProcessor
    {
        public string ReplacementObjectName { get; set; }
        public object Target { get; set; }        
        public string TargetProperty { get; set; }

        object IObjectPostProcessor.PostProcessAfterInitialization(object instance, string objectName)
        {
            // Both settings are checked on every call, even for objects that do not match, so an
            // incomplete configuration fails on the first post-processed object.
            Guard.CheckNotNull(Target, () => new System.InvalidOperationException("Target property not set"));
            Guard.CheckNotNull(TargetProperty, () => new System.InvalidOperationException("TargetProperty property not set"));
            
            if (objectName == ReplacementObjectName)
            {
                var targetType = Target.GetType();
                const BindingFlags bindingFlags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

                var propertyInfo = targetType.GetProperty(TargetProperty, bindingFlags);
                Guard.CheckNotNull(propertyInfo, () => new System.InvalidOperationException("Invalid TargetProperty value"));

                propertyInfo.SetValue(Target, instance, null);
            }

            return instance;
        }

        object IObjectPostProcessor.PostProcessBeforeInitialization(object instance, string name)
        {
            return instance;
        }
    }
}
