/*
 * Two-member data contract enum; serializers write each member as its EnumMember string, not its
 * name.
 */
namespace DalraVel
{
    [System.Runtime.Serialization.DataContract(Name = "ITS")]
    public enum Outcome
    {
        [System.Runtime.Serialization.EnumMember(Value = "WVT")]
        Default,
        [System.Runtime.Serialization.EnumMember(Value = "OTS")]
        Option1
    }

}
