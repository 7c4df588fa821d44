using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared
{
    /// <summary>
    /// A value together with whether it was set at all, so "set to null" differs from "not set".
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public class SettableField<T>
    {
        [DataMember(Name = "value")]
        public T Value { get; set; }

        [DataMember(Name = "isSet")]
        public bool IsSet { get; set; }

        public SettableField()
        {
        }

        public SettableField(T value)
        {
            SetValue(value);
        }

        public void SetValue(T value)
        {
            Value = value;
            IsSet = true;
        }
    }
}
