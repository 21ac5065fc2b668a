/*
 * Ninety-nine status members, Code0 to Code98, numbered 0 to 98 in declared order, plus None as a
 * second name for Code0. Under the data contract, serializers write and read each member by its
 * EnumMember string rather than its identifier or number, so those strings form the stored or
 * exchanged value. Code0 through Code87 carry such strings and the last eleven do not, which
 * splits the enum into members that can go through the serializer and members that only exist in
 * code.
 */
namespace DalraVel
{
    /// <summary>
    /// The Name given here is what serializers use for the type in place of StatusCode, so renaming
    /// the enum leaves its wire form alone, while changing this Name changes what every reader must
    /// expect.
    /// </summary>
    [System.Runtime.Serialization.DataContract(Name = "YYO")]
    public enum StatusCode
    {
        /// <summary>
        /// Code0 holds 0, so default(StatusCode) and any uninitialised field of this type are
        /// Code0; None shares that value, and serializing None writes Code0's string because the
        /// serializer works from the value, not the identifier used in code.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = "WVT")]
        Code0,
        /// <summary>
        /// No member sets a number except None, so each one is the previous plus one: Code1 is 1,
        /// Code45 is 45. Inserting a member above shifts everything below it, which matters
        /// wherever the number, not the string, is kept.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = "TST")]
        Code1,
        [System.Runtime.Serialization.EnumMember(Value = "WST")]
        Code2,
        [System.Runtime.Serialization.EnumMember(Value = "AVT")]
        Code3,
        [System.Runtime.Serialization.EnumMember(Value = "ZST")]
        Code4,
        [System.Runtime.Serialization.EnumMember(Value = "YST")]
        Code5,
        [System.Runtime.Serialization.EnumMember(Value = "XST")]
        Code6,
        [System.Runtime.Serialization.EnumMember(Value = "EVT")]
        Code7,
        [System.Runtime.Serialization.EnumMember(Value = "IVT")]
        Code8,
        [System.Runtime.Serialization.EnumMember(Value = "OVT")]
        Code9,
        [System.Runtime.Serialization.EnumMember(Value = "UET")]
        Code10,
        [System.Runtime.Serialization.EnumMember(Value = "SS")]
        Code11,
        [System.Runtime.Serialization.EnumMember(Value = "VVS")]
        Code12,
        [System.Runtime.Serialization.EnumMember(Value = "YTS")]
        Code13,
        [System.Runtime.Serialization.EnumMember(Value = "ESS")]
        Code14,
        [System.Runtime.Serialization.EnumMember(Value = "ASS")]
        Code15,
        [System.Runtime.Serialization.EnumMember(Value = "SII")]
        Code16,
        [System.Runtime.Serialization.EnumMember(Value = "VII")]
        Code17,
        [System.Runtime.Serialization.EnumMember(Value = "YII")]
        Code18,
        [System.Runtime.Serialization.EnumMember(Value = "ZII")]
        Code19,
        [System.Runtime.Serialization.EnumMember(Value = "AOI")]
        Code20,
        [System.Runtime.Serialization.EnumMember(Value = "EOI")]
        Code21,
        [System.Runtime.Serialization.EnumMember(Value = "IOI")]
        Code22,
        [System.Runtime.Serialization.EnumMember(Value = "OOI")]
        Code23,
        [System.Runtime.Serialization.EnumMember(Value = "UOI")]
        Code24,
        [System.Runtime.Serialization.EnumMember(Value = "TOI")]
        Code25,
        [System.Runtime.Serialization.EnumMember(Value = "SOI")]
        Code26,
        [System.Runtime.Serialization.EnumMember(Value = "WOI")]
        Code27,
        [System.Runtime.Serialization.EnumMember(Value = "XOI")]
        Code28,
        [System.Runtime.Serialization.EnumMember(Value = "YOI")]
        Code29,
        [System.Runtime.Serialization.EnumMember(Value = "AUI")]
        Code30,
        [System.Runtime.Serialization.EnumMember(Value = "XTI")]
        Code31,
        [System.Runtime.Serialization.EnumMember(Value = "VVI")]
        Code32,
        [System.Runtime.Serialization.EnumMember(Value = "AUO")]
        Code33,
        [System.Runtime.Serialization.EnumMember(Value = "VW")]
        Code34,
        [System.Runtime.Serialization.EnumMember(Value = "ZV")]
        Code35,
        [System.Runtime.Serialization.EnumMember(Value = "ZXI")]
        Code36,
        [System.Runtime.Serialization.EnumMember(Value = "IIE")]
        Code37,
        [System.Runtime.Serialization.EnumMember(Value = "AXE")]
        Code38,
        [System.Runtime.Serialization.EnumMember(Value = "ZSO")]
        Code39,
        [System.Runtime.Serialization.EnumMember(Value = "VTI")]
        Code40,
        [System.Runtime.Serialization.EnumMember(Value = "AV")]
        Code41,
        [System.Runtime.Serialization.EnumMember(Value = "UV")]
        Code42,
        [System.Runtime.Serialization.EnumMember(Value = "IV")]
        Code43,
        /// <summary>
        /// String lengths differ, some two characters and most three, so nothing reading these
        /// values may rely on a fixed width.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = "EYI")]
        Code44,
        [System.Runtime.Serialization.EnumMember(Value = "TX")]
        Code45,
        [System.Runtime.Serialization.EnumMember(Value = "OXO")]
        Code46,
        [System.Runtime.Serialization.EnumMember(Value = "XXO")]
        Code47,
        [System.Runtime.Serialization.EnumMember(Value = "AXO")]
        Code48,
        [System.Runtime.Serialization.EnumMember(Value = "TXO")]
        Code49,
        [System.Runtime.Serialization.EnumMember(Value = "XWO")]
        Code50,
        [System.Runtime.Serialization.EnumMember(Value = "EXO")]
        Code51,
        [System.Runtime.Serialization.EnumMember(Value = "AO")]
        Code52,
        [System.Runtime.Serialization.EnumMember(Value = "XSO")]
        Code53,
        [System.Runtime.Serialization.EnumMember(Value = "UX")]
        Code54,
        [System.Runtime.Serialization.EnumMember(Value = "VX")]
        Code55,
        [System.Runtime.Serialization.EnumMember(Value = "WX")]
        Code56,
        [System.Runtime.Serialization.EnumMember(Value = "XX")]
        Code57,
        [System.Runtime.Serialization.EnumMember(Value = "ZX")]
        Code58,
        [System.Runtime.Serialization.EnumMember(Value = "AY")]
        Code59,
        [System.Runtime.Serialization.EnumMember(Value = "UY")]
        Code60,
        [System.Runtime.Serialization.EnumMember(Value = "ETO")]
        Code61,
        [System.Runtime.Serialization.EnumMember(Value = "EUO")]
        Code62,
        [System.Runtime.Serialization.EnumMember(Value = "YUO")]
        Code63,
        [System.Runtime.Serialization.EnumMember(Value = "ZUO")]
        Code64,
        [System.Runtime.Serialization.EnumMember(Value = "IOE")]
        Code65,
        [System.Runtime.Serialization.EnumMember(Value = "IST")]
        Code66,
        [System.Runtime.Serialization.EnumMember(Value = "VZT")]
        Code67,
        [System.Runtime.Serialization.EnumMember(Value = "OWT")]
        Code68,
        [System.Runtime.Serialization.EnumMember(Value = "TWT")]
        Code69,
        [System.Runtime.Serialization.EnumMember(Value = "VWT")]
        Code70,
        [System.Runtime.Serialization.EnumMember(Value = "XWT")]
        Code71,
        [System.Runtime.Serialization.EnumMember(Value = "ZWT")]
        Code72,
        [System.Runtime.Serialization.EnumMember(Value = "EXT")]
        Code73,
        [System.Runtime.Serialization.EnumMember(Value = "OXT")]
        Code74,
        [System.Runtime.Serialization.EnumMember(Value = "TXT")]
        Code75,
        [System.Runtime.Serialization.EnumMember(Value = "VXT")]
        Code76,
        [System.Runtime.Serialization.EnumMember(Value = "XXT")]
        Code77,
        [System.Runtime.Serialization.EnumMember(Value = "ZXT")]
        Code78,
        [System.Runtime.Serialization.EnumMember(Value = "EYT")]
        Code79,
        [System.Runtime.Serialization.EnumMember(Value = "OYT")]
        Code80,
        [System.Runtime.Serialization.EnumMember(Value = "TYT")]
        Code81,
        [System.Runtime.Serialization.EnumMember(Value = "VYT")]
        Code82,
        [System.Runtime.Serialization.EnumMember(Value = "XYT")]
        Code83,
        [System.Runtime.Serialization.EnumMember(Value = "ZYT")]
        Code84,
        [System.Runtime.Serialization.EnumMember(Value = "EZT")]
        Code85,
        [System.Runtime.Serialization.EnumMember(Value = "OZT")]
        Code86,
        /// <summary>
        /// Code87 is the last member with a contract string; any member added below without
        /// EnumMember falls into the unmarked group that follows.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = "TZT")]
        Code87,
        /// <summary>
        /// From Code88 through Code98 no EnumMember is present, so these eleven members lie outside
        /// the data contract and the serializer refuses them instead of writing a string, while
        /// casts still work in code, for example (StatusCode)90 is Code90.
        /// </summary>
        Code88,
        Code89,
        Code90,
        Code91,
        Code92,
        Code93,
        Code94,
        Code95,
        Code96,
        Code97,
        /// <summary>
        /// Code98 holds 98, the highest number; casting a larger int to StatusCode still compiles
        /// and runs, giving a value with no member name.
        /// </summary>
        Code98,
        // 002: the order form's cleared status.
        None = Code0
    }

}
