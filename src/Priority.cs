/*
 * Five members numbered 0 for Low through 4 for Critical in declared order.
 */
namespace DalraVel
{
    /// <summary>
    /// Serializers exchange each member as its EnumMember string, so renaming a member keeps the
    /// wire form while changing a string alters it.
    /// </summary>
    [System.Runtime.Serialization.DataContract(Name = "YVS")]
    public enum Priority
    {
        [System.Runtime.Serialization.EnumMember(Value = "SSI")]
        Low,
        [System.Runtime.Serialization.EnumMember(Value = "TTS")]
        Normal,
        [System.Runtime.Serialization.EnumMember(Value = "XAT")]
        High,
        [System.Runtime.Serialization.EnumMember(Value = "OWS")]
        Urgent,
        [System.Runtime.Serialization.EnumMember(Value = "UWS")]
        Critical
    }
}
